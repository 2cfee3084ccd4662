/*
 * Adds a skip-guide button under a parent, or reuses one already there. Loading is asynchronous,
 * so onComplete gets the component either at once or after the load. The static go and bgSprite
 * hold the most recently loaded button, and UpdateSkipButtonPos moves that one.
 */
using System;
using UnityEngine;
/// <summary>
/// 用于跳过引导的按钮
/// </summary>
public class GuideSkipButton : MonoBehaviour
{
	private const int gapX = 40;
	static private GameObject go;
	static private UISprite bgSprite;

	static public void AddSkipButton(Transform parent, System.Action onClick, System.Action<GuideSkipButton> onComplete = null)
	{
		var skipButton = parent.GetComponentInChildren<GuideSkipButton>();
		if (skipButton != null)
		{
			if (onComplete != null)
			{
				onComplete(skipButton);
			}
		}
		else
		{
			// A reused button keeps its old onClick; the new one is wired only on a fresh load.
			Main.Instance.StartLoad("GuideSkipButton", delegate(GameObject buttonGo, String name)
			{
				go = buttonGo;
				skipButton = go.AddComponent<GuideSkipButton>();
				go.transform.parent = parent;
				go.transform.localScale = new Vector3(1,1);
				float width = 1920;
				// On a 1920 width, this gives x = -960 + 40 = -920, near the left edge.
				go.transform.localPosition = new Vector3(-width / 2 + gapX, 0, 0);

				UIEventListener.Get(CommonUtil.GetComponent<UIButton>(go.transform, "bg").gameObject).onClick = (GameObject obj) =>
			    {
				    onClick();
			    };

				bgSprite = CommonUtil.GetComponent<UISprite>(go.transform, "bg");

				if (onComplete != null)
				{
					onComplete(skipButton);
				}
			});
		}
		
	}

	public void Start()
	{
		NguiUtil.BringToTop(transform.parent.gameObject, gameObject);
	}

	/// <summary>
	/// 改变跳过按钮坐标（目前通过 BL 手动微调）
	/// </summary>
	/// <param name="dir"></param>
	public void UpdateSkipButtonPos(string dir = GuideDirectionType.LEFT)
	{
		// LEFT places the button at +920, near the right edge; any other value places it at -920.
		if (dir == GuideDirectionType.LEFT)
		{
			float width = 1920;
			go.transform.localPosition = new Vector3(width / 2 - gapX, 0, 0);
			bgSprite.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}
		else
		{
			float width = 1920;
			go.transform.localPosition = new Vector3(-width / 2 + gapX, 0, 0);
			bgSprite.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}
	}
}
