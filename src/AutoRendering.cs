/*
 * Stores a single rendering flag that callers read and set through the IsRendering property.
 */
using UnityEngine;


public class AutoRendering : MonoBehaviour {

	private bool isRendering = false;
    public bool IsRendering
    {
        get { return isRendering; }
        set { isRendering = value; }
    }

	private float lastTime = 0;
	private float currentTime = 0;
	private bool isTweening = false;
}
