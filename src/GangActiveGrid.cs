/*
 * Shows one gang activity row and sends clicks on it to the matching panel. Awake hides the seven
 * icon sprites, keys them by activity type starting at GangActiveType.STORE, and wires both the go
 * button and the row itself to OnShowActive. OnShow stores the GangActiveCondition, turns on that
 * type's icon and builds three colour-tagged label lines plus a red-point badge from the
 * condition's counts and times. OnShowActive reads that stored condition, so OnShow must run
 * before the row can be clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// 帮派，活动listItem
/// </summary>
public class GangActiveGrid : MonoBehaviour
{
	/// <summary>
	/// Function id checked with AppOpenManager before the trial panel opens. It is also the key
	/// into appOpenConfMap for the level shown when the function is closed.
	/// </summary>
	const int GANG_TRIAL_FUNID = 38;
	string ACTIVE_TIME		= LanguageXml.GetLanguage("活动时间：");
	string FLUSH_TIME		= LanguageXml.GetLanguage("刷新时间：");
	string GET_REWARD		= LanguageXml.GetLanguage("可获得：");
	string EXCHANGE_REWARD	= LanguageXml.GetLanguage("可兑换：");
	string FOR_EVER			= LanguageXml.GetLanguage("永久");

	/// <summary>
	/// Order matters: Awake maps the n-th name to type STORE+n. With STORE = 1, "mpbh" is type 1
	/// and "mpdj" is type 7. Each name must exist as a child object.
	/// </summary>
	List<string> spriteNameList = new List<string>{"mpbh", "mpzp", "mpjn", "mpyb", "mpjb", "mpsl", "mpdj"};
	UILabel titleTxt1;
	UILabel titleTxt2;
	UILabel titleTxt3;
	UILabel nameTxt;
	GameObject goBtn;
	GameObject iconGo;	// 每行的界面图标
	GangActiveCondition gangActiveCondition;
	Dictionary<uint, GameObject> iconGoDic;
	
	void Awake()
	{
		titleTxt1 = transform.Find("titleTxt1").gameObject.GetComponent<UILabel>();
		titleTxt2 = transform.Find("titleTxt2").gameObject.GetComponent<UILabel>();
		titleTxt3 = transform.Find("titleTxt3").gameObject.GetComponent<UILabel>();
		nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
		goBtn = transform.Find("goBtn").gameObject;
		
		// Types are assigned one after another from STORE, so the dictionary covers STORE through
		// STORE+6. OnShow throws KeyNotFoundException for any type outside that range.
		uint index = GangActiveType.STORE;
		iconGoDic = new Dictionary<uint, GameObject>();
		GameObject spriteGO;
		foreach (string fileName in spriteNameList) 
		{
			spriteGO = transform.Find(fileName).gameObject;
			spriteGO.SetActive(false);
			iconGoDic.Add(index++, spriteGO);
		}
		// 增加点击事件
		UIEventListener.Get(goBtn).onClick = OnShowActive;
		// The whole row is clickable as well as the button, and both go to the same handler.
		UIEventListener.Get(transform.gameObject).onClick = OnShowActive;
	}

	void OnShowActive(GameObject go)
	{
		// Blocking checks run first. Joining the money tree, being in the drinking area or being
		// in a team each shows a short pop and returns before any panel opens.
		if(MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动！"), 1.5f);
			return;
		}
		if (DrinkActivityManager.Instance.IsInDrinkArea)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加阵营聚义活动！"), 1.5f);
			return;
		}
		if(TeamManager.Instance.IsHaveTeam)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行！"), 1.5f);
			return;
		}
		if(gangActiveCondition.type == GangActiveType.STORE)
		{
			ModuleManager.Show(ModuleEnum.UI_TOTAL_STORE, TotalStoreXML.STORE_TYPE.menPai, false, false, true);
		}
		else if(gangActiveCondition.type == GangActiveType.TURN_TABLE)
		{
			// Turn table and trial both check an app-open gate, and show a tip instead of the
			// panel when it is closed.
			if(AppOpenManager.Contains((int)AppType.GANG_TURN_TABALE))
			{
				ModuleManager.Show(ModuleEnum.UI_GANG_TURNTABLE_PANEL, null, true, false, true);
			}
			else
			{
				PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips((int)AppType.GANG_TURN_TABALE), 1.5f);
			}	
		}
		else if(gangActiveCondition.type == GangActiveType.SKILL)
		{
			// The skill panel receives the stored count, which GangActivePage sets to gang skill
			// level times 5.
			ModuleManager.Show(ModuleEnum.UI_GANG_SKILL_PANEL, gangActiveCondition.count, true, false, true);
		}
		else if(gangActiveCondition.type == GangActiveType.TRIAL)
		{
			if(AppOpenManager.Contains(GANG_TRIAL_FUNID))
			{
				ModuleManager.Show(ModuleEnum.UI_GANG_TRIAL_PANEL, null, true, false, true);
			}
			else
			{
				// The closed message is the first condition value of this function's configuration
				// followed by a localized level suffix. That entry must exist with at least one
				// condition.
				PopGetItem.ShowSimplePop(ConfigManager.Instance.appOpenConfMap[GANG_TRIAL_FUNID].conditionList[0].value + LanguageXml.GetLanguage("级开启！"), 1.5f);
			}
		}
		else if(gangActiveCondition.type == GangActiveType.CONVOY || gangActiveCondition.type == GangActiveType.WREST)
		{
				// Convoy and wrest share one opening flag, which GangActivePage fills in from the
				// server reply.
				if(gangActiveCondition.convoyIsOpen)
				{
					ModuleManager.Show(ModuleEnum.UI_CONVOY_WREST_PANEL, null, true, false, true);
				}
				else
				{
					PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未到活动开启时间！"), 1.5f);
				}
		}
		else if(gangActiveCondition.type == GangActiveType.WAR)
		{
			FCDArea.Instance.RequestOpen(FCDArea.CMD.None);
		}
	}

	/// <summary>
	/// StateList is indexed by a slot number passed from OnShow, not by activity type: turn table
	/// 0, trial 1, convoy 2, wrest 3, war 4, skill 5. A value of 1 adds a RedPoint to the button if
	/// none exists. Any other value, or a null list, removes an existing one.
	/// </summary>
	void CheckIsAddRedPoint(int type)
	{
		RedPoint redPoint = goBtn.GetComponent<RedPoint>();
		if(GangActiveProxy.Instance.StateList != null && GangActiveProxy.Instance.StateList[type] == 1)
		{
			if(redPoint == null)
			{
				goBtn.AddComponent<RedPoint>();
			}
		}
		else
		{
			if(redPoint!=null)
			{
				GameObject.Destroy(redPoint);
			}
		}
	}

	public static GangActiveGrid GetGangActiveGrid()
	{
		GameObject go = Main.Instance.StartLoadGrid("UI_GUILD_ACTIVE_ITEM");
		go.AddComponent<GangActiveGrid>();
		return go.GetComponent<GangActiveGrid>();
	}

	public void OnShow(GangActiveCondition gac)
	{
		gangActiveCondition = gac;
		nameTxt.text = gac.name;
		if(iconGo != null)
		{
			iconGo.SetActive(false);
		}
		// The icon from an earlier call is hidden before the new one is shown, so repeated OnShow
		// calls keep only one icon visible.
		iconGo = iconGoDic[gac.type];
		iconGo.SetActive(true);

		titleTxt1.text = titleTxt2.text = "[FFFFCA]";
		titleTxt3.text = "[FFFFCA]" + GET_REWARD + "[-][FFFFFF]" + gac.reward + "[-]";
		if(gac.type == GangActiveType.STORE)
		{
			titleTxt1.text += gac.desc + "[-][FFFFFF]" + gac.count + "[-]";
			titleTxt2.text += FLUSH_TIME + "[-][FFFFFF]" + gac.flushTime + "[-]";
			titleTxt3.text = "[FFFFCA]" + EXCHANGE_REWARD + "[-][FFFFFF]" + gac.reward + "[-]";
		}
		else if(gac.type == GangActiveType.TURN_TABLE)
		{
			// Remaining turns are maxCount minus count. For example, maxCount 5 and count 2 give
			// "3/5", and a remainder of 0 is drawn in red.
			int allCount = (int)(gac.maxCount - gac.count);
			titleTxt1.text += gac.desc + "[-][FFFFFF]" + (allCount == 0 ? "[FF0000]0[-]" : allCount.ToString()) + "/" + gac.maxCount + "[-]";
			titleTxt2.text += FLUSH_TIME + "[-][FFFFFF]" + gac.time + "[-]";
			if(AppOpenManager.Contains((int)AppType.GANG_TURN_TABALE))
			{
				NguiUtil.SetGrey(goBtn, false);
				CheckIsAddRedPoint(0);
			}
			else
			{
				NguiUtil.SetGrey(goBtn, true);
			}
		}
		else if(gac.type == GangActiveType.SKILL)
		{
			titleTxt1.text += gac.desc + "[-][FFFFFF]" + gac.count + LanguageXml.GetLanguage("级[-]");
			titleTxt2.text += ACTIVE_TIME + "[-][FFFFFF]" + FOR_EVER + "[-]";
			CheckIsAddRedPoint(5);
		}
		else if(gac.type == GangActiveType.CONVOY) // 帮派押囚
		{
			// Remaining convoy runs are the configured total minus the used count, and zero or
			// below shows a red 0.
			int count = GangConvoyXml.Instance.ConvoyCount - (int)gac.count;
			titleTxt1.text += gac.desc + "[-][FFFFFF]" + (count > 0 ? count.ToString() : "[FF0000]0[-]") + "/" + GangConvoyXml.Instance.ConvoyCount + "[-]";
			titleTxt2.text += ACTIVE_TIME + "[-][FFFFFF]" + gac.time + "[-]";
			CheckIsAddRedPoint(2);
		}
		else if(gac.type == GangActiveType.WREST) // 帮派夺宝
		{
			int count = GangConvoyXml.Instance.WrestCount - (int)gac.count;
			titleTxt1.text += gac.desc + "[-][FFFFFF]" + (count > 0 ? count.ToString() : "[FF0000]0[-]") + "/" + GangConvoyXml.Instance.WrestCount + "[-]";
			titleTxt2.text += ACTIVE_TIME + "[-][FFFFFF]" + gac.time + "[-]";
			CheckIsAddRedPoint(3);
		}
		else if(gac.type == GangActiveType.TRIAL) // 帮派试炼
		{
			// The trial allows one run. Count 0 shows "1/1", and count 1 shows a red "0/1".
			int count = 1 - (int)gac.count;
			titleTxt1.text += gac.desc + gac.level + "[-][FFFFFF]" + (count!=0 ? count.ToString() : "[FF0000]0[-]") + "/1[-]";
			titleTxt2.text += FLUSH_TIME + "[-][FFFFFF]" + gac.time + "[-]";
			CheckIsAddRedPoint(1);
		}
		else if(gac.type == GangActiveType.WAR)
		{
			titleTxt1.text += gac.desc + "[-][FFFFFF]" + LanguageXml.GetLanguage("开放") + "[-]";
			titleTxt2.text += ACTIVE_TIME + "[-][FFFFFF]" + gac.time + "[-]";
			CheckIsAddRedPoint(4);
		}
		
	}

	public GangActiveCondition ActiveCondition{
		get { return this.gangActiveCondition; }
	}

}
