/*
 * Lists the stGBRewHistoryInfo records passed in as the module's data, one row each. Every row is
 * a DistributionRecordGrid that fills its own labels from the record through its Data setter.
 */
using UnityEngine;
using ProtoMsg;
using System.Collections.Generic;

public class DistributionRecordPanel:AppModule
{
	#region 属性
	private UIScrollView scrolView;
	private UIGrid listGrid;
	#endregion

	#region 实现接口
	protected override void OnAwake(){
		this.scrolView = this.transform.Find("listPanel").gameObject.GetComponent<UIScrollView>();
		this.listGrid = this.transform.Find("listPanel/listGrid").gameObject.GetComponent<UIGrid>();

		this.transform.Find("labelSprite/Label").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("分配记录");
		this.transform.Find("labelSprite/Sprite/Label1").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("玩家");
		this.transform.Find("labelSprite/Sprite/Label2").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("职位");
		this.transform.Find("labelSprite/Sprite/Label3").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("参战次数");
		this.transform.Find("labelSprite/Sprite/Label4").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("礼包分配");

		base.OnAwake();
	}
	
	protected override void OnShow(){
		List<stGBRewHistoryInfo> rewHistoryList = data as List<stGBRewHistoryInfo>;
		GameObject gridObj;
		DistributionRecordGrid recordGrid;
		foreach (stGBRewHistoryInfo rewHistory in rewHistoryList) {
			gridObj = Main.Instance.StartLoadGrid ("DistributionRecordGrid");
			// Binding each row to the panel's scroll view lets a drag that starts on a row scroll
			// the list.
			UIDragScrollView dragScroll = gridObj.AddComponent<UIDragScrollView> ();
			dragScroll.scrollView = this.scrolView;
			recordGrid = gridObj.AddComponent<DistributionRecordGrid>();
			recordGrid.Data = rewHistory;
			NguiUtil.BringToTop (this.listGrid.gameObject,gridObj);
			this.listGrid.AddChild (recordGrid.transform);
		}
		base.OnShow();
	}

	#endregion

	#region 响应事件
	/// <summary>
	/// Opens item tips for the item ID of the ItemGrid on the clicked object.
	/// </summary>
	private void ShowItemInfo(GameObject go){
		ItemTips.Show(go.GetComponent<ItemGrid>().Info.ID, null);
	}
	#endregion
}


class DistributionRecordGrid:DistributionRewardGrid{
	private UILabel giftTxt;

	protected override void OnAwake(){
		this.giftTxt = this.transform.Find("giftTxt").gameObject.GetComponent<UILabel>();
		base.OnAwake();
	}
	
	/// <summary>
	/// Post text is GangJobEnum.GANG_POST indexed by position. The gift name comes from itemConfMap
	/// keyed by item_type, coloured by its quality. nameTxt, postTxt and fightTxt come from the
	/// base class.
	/// </summary>
	public override object Data{
		set {
			stGBRewHistoryInfo rewardHistory = value as stGBRewHistoryInfo;
			nameTxt.text = rewardHistory.name;
			postTxt.text = GangJobEnum.GANG_POST[(int)rewardHistory.position];
			fightTxt.text = rewardHistory.count.ToString() + LanguageXml.GetLanguage ("次");
			ItemConf tmgf = ConfigManager.Instance.itemConfMap[(int)rewardHistory.item_type];
			giftTxt.text = QualityColor.GetColorText(tmgf.Name,tmgf.Quality);
		}
	}
}
