/*
 * Plain data holder pairing an index with a state value.
 */
using UnityEngine;

public class OncePanelData  {
	public int index;
    public int state;
}
