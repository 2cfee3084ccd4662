/*
 * Drives the combo preview for up to four battle heroes: a row of selectable hero buttons and two
 * chains of pursue cells. One chain starts from the selected hero's type-1 skill and the other
 * from its type-2 skill. Show fills heroInfoList directly from PipeisaiController.selfSelectList
 * for PI_PEI_SAI. For other types it sends request 5016, stores the 5017 reply and builds the list
 * on HeroManager's update event. Hide removes every listener Show can add. OnSkillChange redraws
 * everything from heroInfoList and selectHeroInfo, and reruns on clicks, hero updates and
 * skill-change events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoMsg;

/// <summary>
/// 魔盒的阵型头像界面
/// </summary>
public class HeroFormation
{
	/// <summary>
	/// Number of hero buttons, xiake_0 to xiake_3; heroes beyond this count get no button.
	/// </summary>
	private const int MAX_BATTLE_COUNT = 4;

	/// <summary>
	/// 起手绝杀
	/// </summary>
	private UIGrid normalPursueGrid;
	/// <summary>
	/// 独有连击
	/// </summary>
	private UIGrid uniquePursueGrid;
	private UIScrollView scrollView;

	private Transform uniqueTf;
	/// <summary>
	/// 起手连招技
	/// </summary>
	private UILabel jueShaTxt;

	/// <summary>
	/// 侠客的选择按钮列表
	/// </summary>
	private List<GameObject> btnList;
	private List<GameObject> selectBtnList;
	/// <summary>
	/// 角色非选中列表
	/// </summary>
	private List<GameObject> commonBtnList;

	private List<UILabel> heroNameList;

	/// <summary>
	/// 出战的侠客列表
	/// </summary>
	private List<HeroInfo> heroInfoList;

	/// <summary>
	/// 当前选中英雄
	/// </summary>
	private HeroInfo selectHeroInfo;

	/// <summary>
	/// 出战英雄战斗信息
	/// </summary>
	private Cmd_5017 battleHeroInfo;

	public HeroFormation(Transform transform)
	{
		scrollView = transform.Find("pursuePanel").gameObject.GetComponent<UIScrollView>();
		jueShaTxt = transform.Find("pursuePanel/normal/Label").gameObject.GetComponent<UILabel>();
		normalPursueGrid = transform.Find("pursuePanel/normal/pursueGrid").gameObject.GetComponent<UIGrid>();
		uniquePursueGrid = transform.Find("pursuePanel/unique/pursueGrid").gameObject.GetComponent<UIGrid>();
		uniqueTf = transform.Find("pursuePanel/unique");

		btnList = new List<GameObject>();
		selectBtnList = new List<GameObject>();
		commonBtnList = new List<GameObject>();
		heroNameList = new List<UILabel>();

		GameObject tempGo;
		// Each button starts with both state sprites hidden, and its object name carries the index
		// that OnSelectClick reads back.
		for (int i = 0; i < MAX_BATTLE_COUNT; i++)
		{
			tempGo = transform.Find("pursueGrid/xiake_" + i + "/sprite_1").gameObject;
			tempGo.SetActive(false);
			commonBtnList.Add(tempGo);
			tempGo = transform.Find("pursueGrid/xiake_" + i + "/sprite_2").gameObject;
			tempGo.SetActive(false);
			selectBtnList.Add(tempGo);
			tempGo = transform.Find("pursueGrid/xiake_" + i).gameObject;
			btnList.Add(tempGo);
			UIEventListener.Get(tempGo).onClick = OnSelectClick;
			heroNameList.Add(transform.Find("pursueGrid/xiake_" + i + "/nameLabel").gameObject.GetComponent<UILabel>());
		}
	}

	public void Show(object data)
	{
		// data must be a boxed int; it is unboxed and then cast to FormationType.
		FormationType type = (FormationType)(int)data;
		heroInfoList = new List<HeroInfo>();
		if (type == FormationType.PI_PEI_SAI)
		{
			foreach (HeroInfo info in PipeisaiController.selfSelectList)
			{
				heroInfoList.Add(info);
			}
			// Takes the first listed hero as the selection, so the selection list must be
			// non-empty here.
			selectHeroInfo = heroInfoList[0];
			this.OnSkillChange(null);

			HeroManager.AddEventListener("update", OnHeroUpdateFromPipei);
		}
		else
		{
			// 请求出战侠客信息
			ByteArray reqByte = new ByteArray();
			// The formation type is the only payload; the reply is handled by OnRetBattleHeroInfo.
			reqByte.WriteUnsignedShort((uint)type);
			SocketManager.Send(5016u, reqByte);
			HeroManager.AddEventListener("update", OnHeroUpdate);
			SocketManager.AddCmdListener(5017u, OnRetBattleHeroInfo);
		}
		// Subscribed in both branches, so Hide always removes it.
		FormationCompare.AddEventListener("skillChange", OnSkillChange);
	}

	public void Hide()
	{
		// Both hero-update handlers are removed whichever branch Show took.
		SocketManager.RemoveCmdListener(5017u, OnRetBattleHeroInfo);
		HeroManager.RemoveEventListener("update", OnHeroUpdate);
		HeroManager.RemoveEventListener("update", OnHeroUpdateFromPipei);
		FormationCompare.RemoveEventListener("skillChange", OnSkillChange);

		if (heroInfoList != null)
			heroInfoList.Clear();
	}
	#region 请求战斗数据出战英雄战斗数据
	/// <summary>
	/// 返回出战数据
	/// </summary>
	/// <param name="be"></param>
	private void OnRetBattleHeroInfo(BaseEvent be)
	{
		// Stores the battle hero IDs and then asks HeroManager to refresh, so OnHeroUpdate can
		// match the refreshed list against these IDs.
		battleHeroInfo = new Cmd_5017(((SocketEvent)be).Data);
		HeroManager.UpdateList();
	}

	/// <summary>
	/// 更新英雄列表
	/// </summary>
	/// <param name="be"></param>
	private void OnHeroUpdate(BaseEvent be)
	{
		heroInfoList = new List<HeroInfo>();
		List<HeroInfo> infoList = HeroManager.GetList();
		// An update that arrives before the 5017 reply leaves the list empty and the display
		// unchanged.
		if (battleHeroInfo == null)
		{
			return;
		}
		// Keeps only heroes whose ID is in the reply; IDs that HeroManager does not know are
		// dropped. The result is sorted, and the first hero becomes the selection.
		foreach (ulong id in battleHeroInfo.list)
		{
			foreach (HeroInfo info in infoList)
			{
				if (info.ID == id)
				{
					heroInfoList.Add(info);
					break;
				}
			}
		}
		heroInfoList.Sort(HeroInfo.SortHeroInfo);
		if (heroInfoList.Count > 0)
		{
			selectHeroInfo = heroInfoList[0];
			this.OnSkillChange(null);
		}
	}
	#endregion

	private void OnHeroUpdateFromPipei(BaseEvent be)
	{
		foreach (HeroInfo info in heroInfoList)
		{
			// Copies the actor's current skill list onto its entry, so the chains reflect changed
			// skills before the redraw.
			if (info.HeroID == Global.ActorHeroID)
			{
				info.SkillList = Global.ActorHeroInfo.SkillList;
				break;
			}
		}

		this.OnSkillChange(null);
	}

	/// <summary>
	/// 战斗阵型中技能变化
	/// </summary>
	/// <param name="be"></param>
	private void OnSkillChange(BaseEvent be)
	{
		if (selectHeroInfo == null || heroInfoList == null)
		{
			return;
		}

		// 头像选择
		int heroCount = heroInfoList.Count;
		for (int i = 0; i < MAX_BATTLE_COUNT; i++)
		{
			if (i < heroCount)
			{
				HeroInfo info = heroInfoList[i];
				btnList[i].SetActive(true);
				// With unique IDs, only the selected hero's button shows the selected sprite and
				// the others show the common one.
				commonBtnList[i].SetActive(info.ID != selectHeroInfo.ID);
				selectBtnList[i].SetActive(info.ID == selectHeroInfo.ID);
				heroNameList[i].text = info.Name;
			}
			else
			{
				btnList[i].SetActive(false);
				commonBtnList[i].SetActive(false);
				selectBtnList[i].SetActive(false);
				heroNameList[i].text = string.Empty;
			}
		}

		// 起手绝杀
		jueShaTxt.text = LanguageXml.GetLanguage("[FFE632]普攻起手连招[-]");
		if (selectHeroInfo == null)
		{
			// 清空普通连击
			this.CheckPursueGridNum(normalPursueGrid, 0);
			// 清空独有连击
			uniqueTf.localPosition = new Vector3(-228, -80);
			this.CheckPursueGridNum(uniquePursueGrid, 0);
		}
		else
		{
			// 绝杀
			List<FormationPursueGridInfo> juesha = new List<FormationPursueGridInfo>();
			// 获取所有出战侠客的技能列表
			List<FormationPursueHeroInfo> pursueHeroList = this.GetPursueHeroInfoList();
			// 展示第一个普通技能
			SkillConf conf = this.GetSkillConf(selectHeroInfo, 1);
			if (conf != null)
			{
				FormationPursueGridInfo info = new FormationPursueGridInfo();
				info.heroInfo = selectHeroInfo;
				info.skillID = conf.ID;
				juesha.Add(info);
				// 获取追击中的info
				this.GetPursueGridInfoList(juesha, pursueHeroList, conf.OutputPursueType);

				this.CheckPursueGridNum(normalPursueGrid, juesha.Count);
				int comboCount = 0;
				for (int i = 0; i < juesha.Count; i++)
				{
					FormationHeroPursueGrid grid = CommonUtil.GetComponent<FormationHeroPursueGrid>(normalPursueGrid.GetChild(i), string.Empty);
					grid.Hero.Info = juesha[i].heroInfo;
					grid.Skill.SkillID = juesha[i].skillID;
					grid.Combo = i + 1;

					// Adds up each step's configured ComboCount, the starter included; for
					// example, a starter of 2 plus followers of 3 and 1 shows 6.
					comboCount += ConfigManager.Instance.skillMap[grid.Skill.SkillID].ComboCount;
				}
				jueShaTxt.text = LanguageXml.GetLanguage("[FFE632]普攻起手连招（造成绝杀值 : [-][FF0000]") + comboCount + LanguageXml.GetLanguage("[-][FFE632]）[-]");
			}
			// Moves the second section down 170 per started row of four cells. For example, 5
			// cells gives ceil(1.25) = 2 rows and y = -420. When there is no type-1 skill, juesha
			// is empty and y stays -80.
			uniqueTf.localPosition = new Vector3(-228, -(float)System.Math.Ceiling(juesha.Count / 4f) * 170 - 80);
			// 独有连击
			List<FormationPursueHeroInfo> heroList = this.GetPursueHeroInfoList();
			List<FormationPursueGridInfo> uniqueList = new List<FormationPursueGridInfo>();
			conf = this.GetSkillConf(selectHeroInfo, 2);
			if (conf != null)
			{
				FormationPursueGridInfo info = new FormationPursueGridInfo();
				info.heroInfo = selectHeroInfo;
				info.skillID = conf.ID;
				uniqueList.Add(info);
				// 获取追击中的info
				this.GetPursueGridInfoList(uniqueList, heroList, conf.OutputPursueType);

				this.CheckPursueGridNum(uniquePursueGrid, uniqueList.Count);
				for (int i = 0; i < uniqueList.Count; i++)
				{
					FormationHeroPursueGrid grid = CommonUtil.GetComponent<FormationHeroPursueGrid>(uniquePursueGrid.GetChild(i), string.Empty);
					grid.Hero.Info = uniqueList[i].heroInfo;
					grid.Skill.SkillID = uniqueList[i].skillID;
					grid.Combo = i + 1;
				}
			}
			else
			{
				this.CheckPursueGridNum(uniquePursueGrid, 0);
			}
			// 刷新scrollview
			scrollView.ResetPosition();
		}
	}

	/// <summary>
	/// 获取追击hero信息
	/// </summary>
	/// <returns></returns>
	private List<FormationPursueHeroInfo> GetPursueHeroInfoList()
	{
		List<FormationPursueHeroInfo> list = new List<FormationPursueHeroInfo>();

		foreach (HeroInfo heroInfo in heroInfoList)
		{
			FormationPursueHeroInfo info = new FormationPursueHeroInfo();
			info.heroInfo = heroInfo;

			foreach (int skillID in heroInfo.SkillList)
			{
				SkillConf conf = ConfigManager.Instance.skillMap[skillID];
				// Only type-3 skills go into the pursuit pool; types 1 and 2 act as chain
				// starters.
				if (conf.Type == 3)
				{
					info.skillList.Add(conf.CloneToFormation());
				}
			}
			list.Add(info);
		}
		return list;
	}

	/// <summary>
	/// 获取信息
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	private HeroInfo GetInfo(ulong id)
	{
		foreach (HeroInfo info in heroInfoList)
		{
			if (info.ID == id)
			{
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first skill of the given Type in the hero's skill list, or null when the hero
	/// has none.
	/// </summary>
	private SkillConf GetSkillConf(HeroInfo heroInfo, int type)
	{
		foreach (int id in heroInfo.SkillList)
		{
			SkillConf conf = ConfigManager.Instance.skillMap[id];
			if (conf.Type == type)
			{
				return conf;
			}
		}
		return null;
	}

	/// <summary>
	/// 递归获取追击的列表
	/// </summary>
	/// <param name="gridList"></param>
	/// <param name="heroList"></param>
	private void GetPursueGridInfoList(List<FormationPursueGridInfo> gridList, List<FormationPursueHeroInfo> heroList, int outputPursueType)
	{
		// An output pursue type of 0 ends the chain.
		if (outputPursueType == 0)
		{
			return;
		}

		// Heroes are scanned in list order, and each hero's pursuit skills in order. The first
		// skill whose PursueType matches and that has casts left is appended, one cast is spent,
		// and the search continues from that skill's output type. Because CastCnt only falls, a
		// cycle between skills stops once its casts run out. Example: a starter outputs 2, B has
		// PursueType 2 with output 5, and C has PursueType 5 with output 0, so the chain is
		// starter, B, C.
		foreach (FormationPursueHeroInfo hero in heroList)
		{
			foreach (SkillConf conf in hero.skillList)
			{
				if (conf.PursueType == outputPursueType && conf.CastCnt > 0)
				{
					// 减少施放次数
					conf.CastCnt--;
					// 添加追击列表
					FormationPursueGridInfo info = new FormationPursueGridInfo();
					info.heroInfo = hero.heroInfo;
					info.skillID = conf.ID;
					gridList.Add(info);
					// 下一个递归
					GetPursueGridInfoList(gridList, heroList, conf.OutputPursueType);
					return;
				}
			}
		}
	}

	/// <summary>
	/// 校验连击格子数目
	/// </summary>
	/// <param name="grid"></param>
	/// <param name="numChildren"></param>
	private void CheckPursueGridNum(UIGrid grid, int numChildren)
	{
		// A positive dec creates that many cells and a negative one deletes from the front; for
		// example, 2 wanted with 5 present gives dec = -3 and three deletions.
		int dec = numChildren - grid.GetChildList().Count;
		for (; dec > 0; dec--)
		{
			FormationHeroPursueGrid child = FormationHeroPursueGrid.GetGrid();
			grid.AddChild(child.transform);
			NguiUtil.BringToTop(grid.gameObject, child.gameObject);
			child.transform.localScale = Vector3.one * 1.2f;
		}

		for (; dec < 0; dec++)
		{
			Transform tf = grid.GetChild(0);
			// DestroyImmediate removes the child at once, so the next GetChild(0) returns the
			// following child.
			GameObject.DestroyImmediate(tf.gameObject);
		}

		grid.Reposition();
	}

	#region 阵型角色
	/// <summary>
	/// 阵型角色选择事件
	/// </summary>
	/// <param name="obj"></param>
	private void OnSelectClick(GameObject obj)
	{
		// The part of the button name after the separator, such as 2 from xiake_2, is the index
		// into heroInfoList; buttons past the hero count are hidden, so a visible button's index
		// is always in range.
		int index = Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
		// Clicking the hero that is already selected does nothing.
		if (selectHeroInfo != null && heroInfoList.Count > 0
			&& heroInfoList[index].ID != selectHeroInfo.ID)
		{
			selectHeroInfo = heroInfoList[index];
			this.OnSkillChange(null);
		}
	}
	#endregion
}
