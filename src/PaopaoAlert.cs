/*
 * Popup that shows a reward item's icon and message and destroys itself when its button is
 * clicked. GetItem instantiates the prefab from Resources and attaches this component, and Awake
 * then finds the icon, button and label. The caller sets Text and iconID afterwards; setting
 * iconID starts an icon load whose result OnLoad applies.
 */
using System;
using UnityEngine;

public class PaopaoAlert : MonoBehaviour
{
	public static PaopaoAlert GetItem ()
	{
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load("FixedModule/Prefabs/Paopao/UI_PAOPAO_REWARD_TIPS")) as GameObject;
		return go.AddComponent<PaopaoAlert>();
	}

	private UITexture Icon;
	private UIButton Btn;
	private string str;
	private UILabel label;
	public void Awake ()
	{
		Icon = CommonUtil.GetComponent<UITexture>(transform, "UISprite_5/icon");
		Btn = CommonUtil.GetComponent<UIButton>(transform, "btn");
		label = CommonUtil.GetComponent<UILabel>(transform, "label");
		TextureLoader.SetUISpriteAndLabel(transform, "UI_PAOPAO_REWARD_TIPS");
		label.text = str;
		UIEventListener.Get(Btn.gameObject).onClick = OnClick;
		transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("泡泡奖励");
		transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
	}

	private uint _iconID;
	public uint iconID {
		set {
			_iconID = value;
			// The id is converted to an item icon url, and the texture arrives later through
			// OnLoad.
			TextureLoader.Load(AssetUtil.GetItemIconUrl((int)_iconID), OnLoad);
		}
	}
	
	public string Text {
		set {
			str = value;
			label.text = str;
		}
	}

	private void OnLoad(Texture2D texture) 
	{
		// The load may finish after OnClick has destroyed the popup. Unity's null comparison on
		// the destroyed Icon makes this check skip it.
		if (Icon != null) {
			Icon.mainTexture = texture;
		}
	}

	private void OnClick (GameObject obj)
	{
		UnityEngine.Object.DestroyImmediate(this.gameObject);
	}
}
