using System;
using UnityEngine;

/// <summary>
/// 用于模拟 NGUI 中 UISprite 单一 depth 的 collider，可重复使用
/// </summary>
public class GuideClickMask : MonoBehaviour
{
	/// <summary>
	/// Static fields mean only the most recently created mask can be reached through destory().
	/// </summary>
	static private GameObject clickMask;
	static private UISprite bgSprite;
	static private UISprite clickSprite;
    static private int length = 2000;

	/// <summary>
	/// Blocks clicks around the target with four 2000-unit colliders that border its bounds and
	/// leave the target area open.
	/// </summary>
	static public GuideClickMask AddClickMask(Transform target, Transform parent, System.Action onClick = null)
	{
		var rect = NguiUtil.GetWorldBound(target.gameObject, true);
		var point = rect[0];            // 世界坐标下目标左上角坐标
		var size = rect[1];             // 目标的宽高

		// Reuses an existing mask found under the target. New masks are created under parent, so
		// that search can miss them.
		var guideClickMask = target.GetComponentInChildren<GuideClickMask>();
		if (guideClickMask != null)
		{
			return guideClickMask;
		}

		destory();
		clickMask = new GameObject();
		clickMask.AddComponent<GuideClickMask>();

		clickSprite = clickMask.AddComponent<UISprite>();
		clickMask.transform.parent = parent;
		clickMask.transform.localScale = Vector3.one;

        BoxCollider topCollider= clickMask.AddComponent<BoxCollider>();
        BoxCollider bottomCollider = clickMask.AddComponent<BoxCollider>();
        BoxCollider leftCollider = clickMask.AddComponent<BoxCollider>();
        BoxCollider rightCollider = clickMask.AddComponent<BoxCollider>();

        // The target's size in the mask's own units, in which the colliders are laid out.
        size.x /= clickMask.transform.lossyScale.x;
        size.y /= clickMask.transform.lossyScale.y;

        // The anchor point is the target's top-left corner: the top and left colliders' inner edges
        // sit on it, the bottom and right ones' the target's height below and width to the right.
        // For example, a height of 100 gives a bottom centre y of -1100.
        topCollider.center = new Vector3(0, length/2, 0);
        topCollider.size = new Vector3(length,length, 0f);

        bottomCollider.center = new Vector3(0, -size.y-length/2, 0);
        bottomCollider.size = new Vector3(length, length, 0f);

        leftCollider.center = new Vector3(-length/2, 0, 0);
        leftCollider.size = new Vector3(length, length, 0f);

        rightCollider.center = new Vector3(size.x + length / 2, 0, 0 );
        rightCollider.size = new Vector3(length, length, 0f);

        Debug.Log(point + "_________" + size);
		// The mask is positioned after its colliders are built, because their centres are relative
		// to this point.
		clickMask.transform.position = point;

		NguiUtil.BringToTop(parent.gameObject, clickMask);

		Debug.Log(target.localPosition);
		Debug.Log(target.position);
		return clickMask.GetComponent<GuideClickMask>();
	}

	static public void destory()
	{
		if (clickMask != null) {
			GameObject.Destroy (clickMask);
		}
	}
}
