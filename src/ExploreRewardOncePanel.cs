/*
 * Shows the reward box of one exploration stage. Start reads OncePanelData from the module data.
 * With state 2 it sends request 6609 with the stage index and waits for reply 6610; with any other
 * state flushNoPass builds a preview from config values and the player's level and VIP. A reply
 * with res 0 fills the icons and names from the server list (flushPass), then overwrites the two
 * currency counts (flushNums). On hide the listener is removed, and after a successful claim on
 * stage index totalNum the turntable module opens.
 */
using UnityEngine;

/// <summary>
/// @brief 探索奖励单面板
/// </summary>
public class ExploreRewardOncePanel : AppModule
{
	/// <summary>
	/// Stage index whose successful claim opens the turntable module in OnHide.
	/// </summary>
	const int totalNum = 14;

	Transform grid;
	Transform bts;
	Transform tips;
	OncePanelData o_Data;
	/// <summary>
	/// Parsed claim reply. It stays null until 6610 arrives; flushPass and OnHide test it first.
	/// </summary>
	Cmd_6610 rewardSuccess;

	#region 生命周期

	protected override void OnAwake ()
	{
		grid = transform.Find ("Node/grid");
		bts = transform.Find ("Node/bts");
		tips = transform.Find ("Node/tips");
		UIEventListener.Get (transform.Find ("Node/bts/Confine").gameObject).onClick = ClickConf;
		UIEventListener.Get (transform.Find ("mask").gameObject).onClick = delegate(GameObject obj) {
			Hide ();
		};
		bts.gameObject.SetActive (false);
		tips.gameObject.SetActive (false);
		transform.Find ("Node/bts/Confine/Label").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("确定");
		transform.Find ("Node/tips").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("点击空白处关闭");
	}

	void Start ()
	{
		o_Data = (OncePanelData)data;
		if (o_Data.state == 2) {
			LevelReward (o_Data.index);
		} else {
			flushNoPass ();
		}
	}

	void LevelReward (int pos)
	{
		// The listener is registered before the request is sent. It is removed in the handler and
		// again in OnHide in case the panel closes before the reply.
		SocketManager.AddCmdListener (6610, OnCmd_6610);
		SocketManager.Send (6609, pos);
	}

	//副本关卡奖励状态
	void OnCmd_6610 (BaseEvent e)
	{
		SocketManager.RemoveCmdListener (6610, OnCmd_6610);
		ByteArray Data = (e as SocketEvent).Data;
		rewardSuccess = new Cmd_6610 (Data);
		if (rewardSuccess.res == 0) {
			flushPass ();
			flushNums ();
		}
	}

	//刷新关卡未通过
	void flushNoPass ()
	{
		// Config rewards are looked up by index + 1.
		ToysRewards rewards = ConfigManager.Instance.getToysRewardsByID (o_Data.index + 1);

		if (transform) {
			transform.Find ("Node/jibi/num").gameObject.GetComponent<UILabel> ().text = rewards.ghost_coin.ToString ();
		}
		// Integer steps example: at level 50, 50/45 truncates to 1 and 50/10-4 gives 1, so the
		// value is 15000 + 2000 + index*1000, which is 19000 at index 2. Below level 45 the first
		// factor is 0, leaving 15000 + index*1000.
		int tongbi = (15000 + (int)((float)Global.ActorInfo.Level / 45) * (int)((float)Global.ActorInfo.Level / 10 - 4) * 2000 + o_Data.index * 1000);
		// Adds the VIP percentage. For example, 19000 with vip_ylgold 20 becomes 19000 + 3800 =
		// 22800.
		float tongbiWithVip = tongbi + tongbi * ((float)(ConfigManager.Instance.vipConfDictionary [(int)Global.ActorInfo.VipLevel].vip_ylgold / 100.0f));
		transform.Find ("Node/tongbi/num").gameObject.GetComponent<UILabel> ().text = tongbiWithVip.ToString ();

		ItemGrid itemConf;
		string[] items = rewards.item1.Split (',') [0].Split (':');

		itemConf = ItemGrid.GetItemGrid ();
		itemConf.transform.parent = grid;
		// The preview always shows these two fixed item IDs with empty count labels, and their
		// names go to names/0 and names/1.
		itemConf.ItemID = 100006;
		itemConf.Label = string.Empty;
		itemConf.Select = false;
		ItemConf conf = ConfigManager.Instance.getItemByID (itemConf.ItemID);
		transform.Find ("Node/names/0").gameObject.GetComponent<UILabel> ().text = QualityColor.GetColorText (conf.Name, conf.Quality);

		itemConf = ItemGrid.GetItemGrid ();
		itemConf.transform.parent = grid;
		itemConf.ItemID = 100010;
		itemConf.Label = string.Empty;
		itemConf.Select = false;
		conf = ConfigManager.Instance.getItemByID (itemConf.ItemID);
		transform.Find ("Node/names/1").gameObject.GetComponent<UILabel> ().text = QualityColor.GetColorText (conf.Name, conf.Quality);
		grid.gameObject.GetComponent<UIGrid> ().Reposition ();
		// The preview hides the confirm button and shows the close tip; a successful claim shows
		// the button instead.
		bts.gameObject.SetActive (false);
		tips.gameObject.SetActive (true);
	}

	//刷新关卡通过
	void flushPass ()
	{
		if (rewardSuccess == null) {
			return;
		}
		for (int i = 0; i < rewardSuccess.size; ++i) {
			YsTemp0 ysTmep = rewardSuccess.list [i];
			ItemGrid itemConf = ItemGrid.GetItemGrid ();
			itemConf.transform.parent = grid;
			itemConf.ItemID = ysTmep.key;
			itemConf.Label = ysTmep.value.ToString ();
			itemConf.Select = false;
			ItemConf conf = ConfigManager.Instance.getItemByID (ysTmep.key);
			// Each reward entry writes to names/i, so there must be one name label per list entry.
			transform.Find ("Node/names/" + i).gameObject.GetComponent<UILabel> ().text = QualityColor.GetColorText (conf.Name, conf.Quality);
		}
		grid.gameObject.GetComponent<UIGrid> ().Reposition ();
		bts.gameObject.SetActive (true);
	}

	//确认
	void ClickConf (GameObject obj)
	{
		Hide ();
	}

	//点击空白关闭
	void ClickClose (GameObject obj)
	{
		Hide ();
	}

	//刷新数量
	void flushNums ()
	{
		if (transform != null) {
			if (transform.Find ("Node/tongbi/num") != null) {
				transform.Find ("Node/tongbi/num").gameObject.GetComponent<UILabel> ().text = rewardSuccess.gold.ToString ();
			}
			if (transform.Find ("Node/jibi/num") != null) {
				transform.Find ("Node/jibi/num").gameObject.GetComponent<UILabel> ().text = rewardSuccess.score.ToString ();
			}
		}
	}

	protected override void OnHide ()
	{
		// o_Data is set in Start, so this needs data to be non-null.
		if (rewardSuccess != null && rewardSuccess.res == 0 && data != null && o_Data.index == totalNum) {
			ModuleManager.Show (ModuleEnum.UI_YOULING_TURNTABLE, null, false, false, true);
		}
		SocketManager.RemoveCmdListener (6610, OnCmd_6610);
	}

	#endregion
}
