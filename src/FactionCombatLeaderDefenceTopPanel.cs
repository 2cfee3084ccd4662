/*
 * Moves a given object under this panel, turning it off during the reparent and back on
 * afterwards.
 */
using UnityEngine;

public class FactionCombatLeaderDefenceTopPanel : MonoBehaviour {

	public FactionCombatLeaderDefenceTopPanel () {}
	
	public void Add (GameObject target) {
		target.SetActive (false);
		target.transform.SetParent (this.transform);
		target.SetActive (true);
	}

}
