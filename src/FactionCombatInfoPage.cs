/*
 * Base for the content panels that the info window opens, refreshes and closes.
 */
using UnityEngine;

public abstract class FactionCombatInfoPage: MonoBehaviour
{

    public abstract void Open();

    public abstract void Refresh();

    public abstract void Close();

}
