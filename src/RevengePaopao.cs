/*
 * Bubble variant that loads the fight background and gives it a fixed position and size once it
 * arrives, enlarges the bgBtn collider and hides ybTexture.
 */
using System;
using UnityEngine;

public class RevengePaopao : BasePaopao
{
	public RevengePaopao ()
	{
	}

	protected override void LoadTexture ()
	{
		Main.Instance.StartLoad("fightPaoPao",
			                      delegate(GameObject go, string name) {
				UITexture taTexture = go.GetComponent<UITexture>();
				bg.mainTexture = taTexture.mainTexture;
				UnityEngine.Object.Destroy(taTexture);
				UnityEngine.Object.Destroy(go);
				if (bg.transform != null) {
					bg.transform.localPosition = new Vector3(32, -58, 1f);
				}
				bg.width = 614;
				bg.height = 594;
			});
		// The collider and ybTexture changes apply at once, while the background is set only when
		// the load callback runs.
		BoxCollider collider = bgBtn.GetComponent<BoxCollider>();
		collider.size = new Vector3(600,500,0);
		collider.center = new Vector3(30, 0, 0);
		ybTexture.gameObject.SetActive(false);
	}
}
