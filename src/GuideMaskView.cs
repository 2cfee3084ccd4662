/*
 * A module for the notification guide's mask; it turns isTryGC off before AppModule's awake step
 * and otherwise hands showing and hiding to the base class.
 */
using UnityEngine;

// 通知性指引的遮罩
public class GuideMaskView : AppModule
{
	UISprite sp;

	protected override void OnAwake()
	{
        isTryGC = false;
		base.OnAwake();

		UISprite sp = this.transform.Find("maskBg").gameObject.GetComponent<UISprite>();
	}

	void SkipGuide()
	{
	}

	protected override void OnShow()
	{
		base.OnShow();
	}

	protected override void OnHide()
	{
		base.OnHide();
	}

	/// <summary>
	/// 更新指引中的文字描述
	/// </summary>
	public void UpdateGuideContent(string label = "")
	{
	}
}
