/*
 * One reward row in the spending list. Setting Data fills the title, icon and button from an
 * OpenserverModel. The button claims the reward, and tapping the row opens the consumption panel
 * with the same model.
 */
using UnityEngine;

internal class ConsumptionGiftGrid : MonoBehaviour
{
	private UITexture iconTexture;

	private UILabel titleTxt;

	private UILabel stateTxt;

	private GameObject getBtn;

	private OpenserverModel data;

	public OpenserverModel Data
	{
		get
		{
			return this.data;
		}
		set
		{
			this.data = value;
			this.titleTxt.text = value.desc;
			string text = string.Empty;
			bool isGrey = true;
			// Only state 0 leaves the button ungreyed. States -1 and 1 get their own texts, and
			// any other value shows empty text on a grey button.
			if (value.state == -1)
			{
				text = LanguageXml.GetLanguage("未达成");
			}
			else if (value.state == 0)
			{
				text = LanguageXml.GetLanguage("领取");
				isGrey = false;
			}
			else if (value.state == 1)
			{
				text = LanguageXml.GetLanguage("已领取");
			}
			this.stateTxt.text = text;
			NguiUtil.SetGrey(this.getBtn, isGrey);
			TextureLoader.Load(AssetUtil.GetItemIconUrl(value.iconId), delegate(Texture2D texture)
			{
				this.iconTexture.mainTexture = texture;
			});
		}
	}

	private void Awake()
	{
		this.iconTexture = base.transform.Find("iconTexture").gameObject.GetComponent<UITexture>();
		this.titleTxt = base.transform.Find("titleTxt").gameObject.GetComponent<UILabel>();
		this.stateTxt = base.transform.Find("btn/stateTxt").gameObject.GetComponent<UILabel>();
		this.getBtn = base.transform.Find("btn").gameObject;
		UIEventListener.Get(this.getBtn).onClick = new UIEventListener.VoidDelegate(this.GetReward);
		// The whole row also listens for clicks, separately from the button.
		UIEventListener.Get(base.transform.gameObject).onClick = new UIEventListener.VoidDelegate(this.ShowConsumeGift);
	}

	private void GetReward(GameObject go)
	{
		if (this.data.state == -1)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("条件未达成，不可领取！"), 1.5f);
		}
		else if (this.data.state == 0)
		{
			SingletonInstance<SoundManager>.Instance.Play(307002, false, 0f, 0f, null, false, false, 2);
			// The item alert is shown and the claim is sent with the tier's yb in the same tap,
			// without waiting for a server reply.
			ItemAlert.Show(this.data.itemList);
			ProtoMsg.stOpenConsumeGetRew_CS stOpenConsumeGetRew_CS = new ProtoMsg.stOpenConsumeGetRew_CS();
			stOpenConsumeGetRew_CS.consume = this.data.yb;
			ProtoManager.Send<ProtoMsg.stOpenConsumeGetRew_CS>(stOpenConsumeGetRew_CS);
		}
		else if (this.data.state == 1)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("已领取，不可重复领取！"), 1.5f);
		}
	}

	private void ShowConsumeGift(GameObject go)
	{
		ModuleManager.Show(ModuleEnum.UI_CONSUMPTION_PANEL, this.data, false, false, true);
	}
}
