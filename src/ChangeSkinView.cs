/*
 * A skin picker panel: Show selects the button matching the given skin and activates the panel,
 * and clicking a skin button makes it the single selected one. OK sends a color request built from
 * the selected button. The reply listener is added in Awake and removed in OnDestroy. A zero
 * return code hides the panel, then closes and reopens the social panel for the local user. Cancel
 * only hides.
 */
using UnityEngine;
using ProtoMsg;

public class ChangeSkinView : MonoBehaviour {
	SocialInfoManager.Skin curSkin;
	GameObject okBtn;
	GameObject cancelBtn;
	SkinButton yellowBtn;
	SkinButton pinkBtn;
	SkinButton greenBtn;
	SkinButton purpleBtn;
	SkinButton blueBtn;
	void Awake()
	{
		// Children are found by exact name. Show uses the SkinButton components added here, so it
		// relies on Awake having run.
		okBtn = transform.FindChild("OK").gameObject;
		cancelBtn = transform.FindChild("Cancel").gameObject;
		okBtn.GetComponentInChildren<UILabel> ().text = LanguageXml.GetLanguage ("确定");
		cancelBtn.GetComponentInChildren<UILabel> ().text = LanguageXml.GetLanguage ("取消");
		yellowBtn = transform.FindChild ("YellowSkin").gameObject.AddComponent<SkinButton> ();
		pinkBtn = transform.FindChild("PinkSkin").gameObject.AddComponent<SkinButton>();
		greenBtn = transform.FindChild("GreenSkin").gameObject.AddComponent<SkinButton>();
		purpleBtn = transform.FindChild("PurpleSkin").gameObject.AddComponent<SkinButton>();
		blueBtn = transform.FindChild("BlueSkin").gameObject.AddComponent<SkinButton>();
		UIEventListener.Get(okBtn).onClick = OnOkClick;
		UIEventListener.Get(cancelBtn).onClick = OnCancelClick;
		UIEventListener.Get(yellowBtn.gameObject).onClick = OnSkinBtnClick;
		UIEventListener.Get(pinkBtn.gameObject).onClick = OnSkinBtnClick;
		UIEventListener.Get(greenBtn.gameObject).onClick = OnSkinBtnClick;
		UIEventListener.Get(purpleBtn.gameObject).onClick = OnSkinBtnClick;
		UIEventListener.Get(blueBtn.gameObject).onClick = OnSkinBtnClick;
		// The listener stays registered while the panel is hidden, because Hide only deactivates
		// the object.
		ProtoManager.Instance.AddMsgListener<stRetTwColor_SC>(OnSetStyleSuccess);
	}

	void OnDestroy()
	{
		ProtoManager.Instance.RemoveMsgListener<stRetTwColor_SC>(OnSetStyleSuccess);
	}

	private void OnSetStyleSuccess(BaseEvent obj)
	{
		stRetTwColor_SC data = (obj as ProtoEvent).GetData<stRetTwColor_SC>();
		// Only ret 0 counts as success. Any other value leaves the panel shown.
		if(data.ret == 0) {
			Hide();
			// The panel is closed first and then opened again with the local user's ID and true,
			// so it is opened afresh after the change.
			SocialInfoManager.DispatchEvent(SocialInfoEvent.CLOSE_SOCIAL_PANEL, null);
			SocialInfoManager.DispatchEvent(new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, Global.ActorInfo.UserID, true));
		}
	}
	
	private void OnSkinBtnClick(GameObject go)
	{
		// Each flag is recomputed from the clicked object, so exactly one of the five ends up
		// selected.
		yellowBtn.isSelected = go == yellowBtn.gameObject;
		pinkBtn.isSelected = go == pinkBtn.gameObject;
		greenBtn.isSelected = go == greenBtn.gameObject;
		purpleBtn.isSelected = go == purpleBtn.gameObject;
		blueBtn.isSelected = go == blueBtn.gameObject;
	}

	private void OnCancelClick(GameObject go)
	{
		Hide();
	}

	private void OnOkClick(GameObject go)
	{
		stReqTwColor_CS msg = new stReqTwColor_CS();
		// Buttons are checked in yellow, pink, green, purple, blue order, and the first selected
		// one sets the color.
		if (yellowBtn.isSelected) {
			msg.color = (uint)SocialInfoManager.Skin.Yellow;
		} else if (pinkBtn.isSelected) {
			msg.color = (uint)SocialInfoManager.Skin.Pink;
		} else if (greenBtn.isSelected) {
			msg.color = (uint)SocialInfoManager.Skin.Green;
		} else if (purpleBtn.isSelected) {
			msg.color = (uint)SocialInfoManager.Skin.Purple;
		} else if (blueBtn.isSelected) {
			msg.color = (uint)SocialInfoManager.Skin.Blue;
		}
		ProtoManager.Instance.Send<stReqTwColor_CS>(msg);
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void Show(SocialInfoManager.Skin curSkin)
	{
		this.curSkin = curSkin;
		// A skin that matches none of the five leaves every button unselected.
		pinkBtn.isSelected = SocialInfoManager.Skin.Pink == this.curSkin;
		yellowBtn.isSelected = SocialInfoManager.Skin.Yellow == this.curSkin;
		greenBtn.isSelected = SocialInfoManager.Skin.Green == this.curSkin;
		purpleBtn.isSelected = SocialInfoManager.Skin.Purple == this.curSkin;
		blueBtn.isSelected = SocialInfoManager.Skin.Blue == this.curSkin;
		this.gameObject.SetActive(true);
	}
}
