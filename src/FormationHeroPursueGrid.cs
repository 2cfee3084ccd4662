/*
 * Builds a small UI cell for one step of a combo chain: a hero portrait, a smaller skill icon
 * placed right of and below it, and a label with the step number. GetGrid loads the prefab and
 * attaches the component, Awake creates and places both child grids and finds the label, and
 * callers then fill them through Hero, Skill and Combo. The two data classes carry a hero with its
 * pursue skills, and one chain step.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 起手式连招格子
 * */

/// <summary>
/// 起手式连招信息
/// </summary>
public class FormationPursueHeroInfo
{
	/// <summary>
	/// hero信息，角色、侠客、武魂数据
	/// </summary>
	public HeroInfo heroInfo;
	/// <summary>
	/// 追击技能list
	/// </summary>
	public List<SkillConf> skillList = new List<SkillConf>();
}

/// <summary>
/// 追击连击格子信息
/// </summary>
public class FormationPursueGridInfo
{
	/// <summary>
	/// 攻击英雄
	/// </summary>
	public HeroInfo heroInfo;
	/// <summary>
	/// 技能ID
	/// </summary>
	public int skillID;
	/// <summary>
	/// 连击数
	/// </summary>
	public int ComboCount;
}

/// <summary>
/// 魔盒的追讨格子
/// </summary>
public class FormationHeroPursueGrid : MonoBehaviour
{
	private HeroGrid heroGrid;
	private SkillGrid skillGrid;
	private UILabel comboLabel;

	public static FormationHeroPursueGrid GetGrid()
	{
		GameObject go = Main.Instance.StartLoadGrid("FormationHeroPursueGrid");
		// If the loaded object is active, Awake runs inside AddComponent, so the child grids and
		// label already exist when GetGrid returns.
		return go.AddComponent<FormationHeroPursueGrid>();
	}

	public void Awake()
	{
		heroGrid = HeroGrid.GetHeroGrid();
		heroGrid.transform.parent = transform;
		heroGrid.transform.localPosition = Vector3.zero;
		// The portrait is shown at 0.6 scale and the skill icon at 0.4, so the icon overlaps the
		// portrait's lower right.
		heroGrid.transform.localScale = Vector3.one * 0.6f;
		heroGrid.IsShowName = true;

		skillGrid = SkillGrid.GetSkillGrid();
		skillGrid.transform.parent = transform;
		skillGrid.transform.localPosition = new Vector3(108, -40);
		skillGrid.transform.localScale = Vector3.one * 0.4f;

		comboLabel = CommonUtil.GetComponent<UILabel>(transform, "comboLabel");

		NguiUtil.BringToTop(gameObject, heroGrid.gameObject);
		NguiUtil.BringToTop(gameObject, skillGrid.gameObject);
	}

	/// <summary>
	/// 英雄信息
	/// </summary>
	public HeroGrid Hero
	{
		get { return heroGrid; }
	}

	/// <summary>
	/// 技能信息
	/// </summary>
	public SkillGrid Skill
	{
		get { return skillGrid; }
	}

	/// <summary>
	/// 连击数
	/// </summary>
	public int Combo
	{
		// Write-only; the number is shown as given, so callers pass the 1-based step position.
		set { comboLabel.text = value.ToString(); }
	}
}
