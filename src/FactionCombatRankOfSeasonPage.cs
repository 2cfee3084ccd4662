/*
 * Contract for the season ranking pages: open, close and refresh.
 */
using UnityEngine;

public abstract class FactionCombatRankOfSeasonPage : MonoBehaviour {
	public abstract void Open ();
	public abstract void Close ();
	public abstract void Refresh ();
}
