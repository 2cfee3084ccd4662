/*
 * Passes this renderer's visibility changes to the parent's AutoRendering component, which is
 * found once in Awake.
 */
using UnityEngine;

public class CheckRendering : MonoBehaviour {

	AutoRendering autoRendering;
	void Awake() {
		autoRendering = transform.parent.GetComponent<AutoRendering>();
	}

	void OnBecameVisible() {
		autoRendering.IsRendering = true;
	}
	
	void OnBecameInvisible() {
		autoRendering.IsRendering = false;
	}
}
