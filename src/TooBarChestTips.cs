/*
 * Shows a tip listing the items found in a chest. Setting Info with entries of the form
 * "itemId:count" grows the background by 60 units for each extra line. It then clones the reward
 * label template once per entry into the grid and writes each item's quality-coloured name
 * followed by X and the count.
 */
using UnityEngine;
using System.Collections.Generic;
/** 历练副本宝箱内容 */
public class TooBarChestTips : MonoBehaviour {

	private Transform bg;
	private Transform reward;
	private List<Transform> rewardList = new List<Transform>();
	private List<string> info;
	private int orginalHeight;
	private UIGrid labelGrid;

	public static TooBarChestTips GetGrid()
	{
		GameObject channelItem = (GameObject)GameObject.Instantiate(Resources.Load("FixedModule/Prefabs/ShortCutHelp/TooBarChestTips"));
		channelItem.AddComponent<TooBarChestTips>();

		return channelItem.GetComponent<TooBarChestTips>();
	}
	public void Awake()
	{
		bg = this.transform.Find ("bg");
		reward =  this.transform.Find("reward");
		// The template background height is kept so that resetBgHight computes from it on every
		// set, instead of compounding.
		orginalHeight = bg.GetComponent<UIWidget>().height;
		labelGrid = transform.Find("Grid").GetComponent<UIGrid>();
		UILabel tip = transform.Find ("intr").GetComponent<UILabel>();
		TextureLoader.SetUILabel(tip);
		tip.text = LanguageXml.GetLanguage("从宝箱中发现了：");
	}
	public List<string> Info
	{
		get 
		{
			return info;
		}
		set
		{
			info = value;
			// An empty list changes nothing.
			if(info.Count > 0){
				resetBgHight();
				for (int i = 0; i < info.Count; i++)
				{
					GameObject gameObj =  (GameObject)GameObject.Instantiate(reward.gameObject);
					rewardList.Add(gameObj.transform);

					labelGrid.AddChild(gameObj.transform);

					// For example, "1001:3" shows item 1001's name in its quality colour followed
					// by X3.
					string[] newInfo = info[i].Split(':');
					int itemID=int.Parse(newInfo[0]);
					int itemNum=int.Parse(newInfo[1]);

					ItemConf itemConf = ConfigManager.Instance.getItemByID(itemID);
					gameObj.GetComponent<UILabel>().text = QualityColor.GetColorText(itemConf.Name,itemConf.Quality) + "X" + itemNum;
				}

				labelGrid.Reposition();
			}
		}
	}

	/** 重置提示位置 */
	private void resetBgHight()
	{
		// For example, three entries give the original height plus 120.
		bg.GetComponent<UIWidget>().height = orginalHeight + 60 * (info.Count - 1);
	}
}
