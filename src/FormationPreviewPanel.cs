/*
 * Shows a read-only formation preview: nine hero slots, one combined-skill slot, and the summed
 * Force of the placed heroes. OnAwake builds the slot widgets once. OnShow takes the
 * FormationPreviewData passed in through data and refills the slots from it on each showing. The
 * pet slot and its panel are created but hidden, and nothing here fills them.
 */
using UnityEngine;
using ProtoMsg;
using System;

public class FormationPreviewPanel : AppModule
{
	private System.Collections.Generic.List<HeroGrid> zhenxingXiakeGridList;
	private ReinforcementGrid zhenxingHetiGrid;
	private ReinforcementGrid zhenxingChongwuGrid;

	private FormationPreviewData info;

	private UILabel totalFightTxt;

	protected override void OnAwake()
	{
		CloseButton.AddCloseButton(transform, Hide, null);

		zhenxingXiakeGridList = new System.Collections.Generic.List<HeroGrid>();
		totalFightTxt = transform.Find("bg/Label").GetComponent<UILabel>();

		// Slots are named grid_1 to grid_9, so list element i-1 belongs to slot i; each slot's
		// placeholder Sprite is raised above the hero grid so it can cover an empty slot.
		for (int i = 1; i <= 9; i++)
		{
			Transform tf = transform.Find("zhenxing/grid_" + i);
			HeroGrid grid = HeroGrid.GetHeroGrid();
			grid.transform.parent = tf;
			grid.transform.localScale = Vector3.one * 0.9f;
			grid.transform.localPosition = new Vector3(23, -23, 0);
			NguiUtil.BringToTop(tf.gameObject, grid.gameObject);
			NguiUtil.BringToTop(tf.gameObject, transform.Find("zhenxing/grid_" + i + "/Sprite").gameObject);

			zhenxingXiakeGridList.Add(grid);
		}

		zhenxingHetiGrid = ReinforcementGrid.GetReinforcementGrid();
		zhenxingHetiGrid.transform.parent = transform;
		zhenxingHetiGrid.transform.localScale = Vector3.one * 0.9f;
		zhenxingHetiGrid.transform.localPosition = new Vector3(-422, 218, 0);
		NguiUtil.BringToTop(gameObject, zhenxingHetiGrid.gameObject);

		zhenxingChongwuGrid = ReinforcementGrid.GetReinforcementGrid();
		zhenxingChongwuGrid.transform.parent = transform;
		zhenxingChongwuGrid.transform.localScale = Vector3.one * 0.9f;
		zhenxingChongwuGrid.transform.localPosition = new Vector3(-422, -162, 0);
		NguiUtil.BringToTop(gameObject, zhenxingChongwuGrid.gameObject);
		// The pet slot and the chuzhan panel stay hidden, so only the combined-skill slot is
		// visible.
		zhenxingChongwuGrid.gameObject.SetActive(false);

		transform.Find("bg/chuzhan").gameObject.SetActive(false);

		transform.Find("bg/hti/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("合体技");
		transform.Find("bg/chuzhan/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("出战宠物");
	}

	protected override void OnShow()
	{
		// data must be a FormationPreviewData, because the cast throws for any other type.
		info = (FormationPreviewData)data;

		this.UpdateZhenxingXiake();
		this.UpdateZhenxingHeti();
	}

	#region 主阵型
	/// <summary>
	/// 拼接阵型
	/// </summary>
	private void UpdateZhenxingXiake()
	{
		// Every slot is cleared and its placeholder shown first, so heroes from an earlier showing
		// do not stay on screen.
		for (int i = 1; i <= 9; i++)
		{
			HeroGrid grid = zhenxingXiakeGridList[i - 1];
			grid.Clear(true);
			transform.Find("zhenxing/grid_" + i + "/Sprite").gameObject.SetActive(true);
		}

		int totalFight = 0;
		foreach (HeroInfo heroInfo in info.heroList)
		{
			// Index 0 means the hero is not placed. Index 1 to 9 maps to list element Index-1; for
			// example, Index 5 fills element 4 and hides grid_5's placeholder. Only placed heroes
			// add to the Force total.
			if (heroInfo.Index != 0)
			{
				HeroGrid grid = zhenxingXiakeGridList[heroInfo.Index - 1];
				grid.Info = heroInfo;
				totalFight += heroInfo.Force;
				transform.Find("zhenxing/grid_" + heroInfo.Index + "/Sprite").gameObject.SetActive(false);
			}
		}
		totalFightTxt.text = totalFight.ToString();
	}

	/// <summary>
	/// 更新合体技
	/// </summary>
	private void UpdateZhenxingHeti()
	{
		// A missing message and a skillid of 0 both leave the combined-skill slot empty.
		if (info.reinforcementInfo == null)
		{
			zhenxingHetiGrid.Clear(true);
		}
		else
		{
			if (info.reinforcementInfo.skillid == 0)
			{
				zhenxingHetiGrid.Clear(true);
			}
			else
			{
				zhenxingHetiGrid.Info = info.reinforcementInfo;
			}
		}
	}
	#endregion
}

/// <summary>
/// 阵型大图情况
/// </summary>
public class FormationPreviewData
{
	/// <summary>
	/// 侠客英雄列表
	/// </summary>
	public System.Collections.Generic.List<HeroInfo> heroList;
	/// <summary>
	/// 合体技能
	/// </summary>
	public stCompSkillMsg reinforcementInfo;
}
