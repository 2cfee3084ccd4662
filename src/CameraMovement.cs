/*
 * Each physics step turns the camera toward the hero set by AwakeHero, lerping by smooth times the
 * frame delta; AwakeHero must run first.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	Transform hero;
	public float smooth = 15f;

	public void AwakeHero(GameObject hero) {
		this.hero = hero.transform;
	}

	void FixedUpdate() {
		SmoothLookAt();
	}

	void SmoothLookAt() {
		Vector3 relativePos = hero.position - transform.position;
		Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
		transform.rotation = Quaternion.Lerp(transform.rotation, rotation, smooth * Time.deltaTime);
	}
}
