/*
 * On each Fire1 press, unless a function guide is running or the main camera is missing or
 * disabled, this raycasts from the cursor. It then selects the character whose collider was hit,
 * by that character's index and camp.
 */
using UnityEngine;

public class BattleSelector : MonoBehaviour {
	void Update() {
		if (Input.GetButtonDown ("Fire1") && !GuideManager.Instance.isFuncGuideRuning && Camera.main != null && Camera.main.enabled) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit)) {
				GameObject gameObject = hit.collider.gameObject;
				
				ActionAnimation actionAnimation = gameObject.GetComponent<ActionAnimation>();
				
				if (actionAnimation != null) {
					FightManager.Instance.SelectTarget (actionAnimation.index, actionAnimation.CampType);
				}
			}
		}
	}
}
