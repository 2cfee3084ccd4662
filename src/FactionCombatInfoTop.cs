/*
 * Base for the header panels, which are driven by the same open, refresh and close calls.
 */
using UnityEngine;

public abstract class FactionCombatInfoTop:MonoBehaviour
{
    public abstract void Open();

    public abstract void Close();

    public abstract void Refresh();
}
