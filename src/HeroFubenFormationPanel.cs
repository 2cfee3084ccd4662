/*
 * Shows the line-up used by the first player to clear a stage: name, fight power, the main
 * character's skills and the heroes placed on a nine-slot formation. OnShow requests this model
 * through HeroFubenProxy with the id passed as the panel's data. The answer arrives as a
 * "HeroFubenFirstHeroModel" event, which OnGetHeroModel stores and draws. Skill cells are built
 * once in OnAwake, hero cells once per slot on first use, and later updates only reassign or hide
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroFubenFormationPanel : AppModule {
  //技能格子
  private const int SKILL_COUNT = 5;
  /// <summary>
  /// Cells for the first two skill ids; the three cells in skillGridList take ids 2 to 4.
  /// </summary>
  private SkillGrid skillGrid1;
  private SkillGrid skillGrid2;
  private List<SkillGrid> skillGridList;
  private const int BEI_DONG_COUNT = 3;
  /// <summary>
  /// Formation slot number, 1 to 9, mapped to the hero sprite object inside that slot.
  /// </summary>
  private Dictionary<int, GameObject> heroBgDic;
  /// <summary>
  /// Hero cells created on demand and reused per slot across updates.
  /// </summary>
  private Dictionary<int, HeroGrid> heroGridDic = new Dictionary<int, HeroGrid>();
  //阵型位置
  private const int FORMATION_POS = 9;

  private UILabel _nameLabel;
  private UILabel _fightPointLabel;
  private HeroFubenFirstHeroModel _model;

  protected override void OnAwake() {
    base.OnAwake();
    CloseButton.AddCloseButton(transform, Hide);
    //技能
    skillGrid1 = SkillGrid.GetSkillGrid();
    skillGrid1.transform.parent = transform;
    skillGrid1.transform.localPosition = new Vector3(-690, -225);
    skillGrid1.transform.localScale *= 0.7f;
    skillGrid1.IsShowName = true;
    NguiUtil.BringToTop(transform.gameObject, skillGrid1.gameObject);

    skillGrid2 = SkillGrid.GetSkillGrid();
    skillGrid2.transform.parent = transform;
    skillGrid2.transform.localPosition = new Vector3(-509, -225);
    skillGrid2.transform.localScale *= 0.7f;
    skillGrid2.IsShowName = true;
    NguiUtil.BringToTop(transform.gameObject, skillGrid2.gameObject);
    List<string> typeStringList = new List<string>() { LanguageXml.GetLanguage("普攻"), LanguageXml.GetLanguage("必杀"), LanguageXml.GetLanguage("被动")};
    skillGridList = new List<SkillGrid>();

    // Each passive cell sits 138 units right of the previous one, and row i of the list gets the
    // matching type label.
    for (int i = 0; i < BEI_DONG_COUNT; i++) {
      SkillGrid grid = SkillGrid.GetSkillGrid();
      grid.transform.parent = transform;
      grid.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
      grid.transform.localPosition = new Vector3(-333 + i * 138, -225);
      grid.gameObject.SetActive(true);
      grid.IsShowName = true;
      skillGridList.Add(grid);
      NguiUtil.BringToTop(transform.gameObject, grid.gameObject);

      transform.Find("list/row_" + i + "/Sprite/typeLabel").gameObject.GetComponent<UILabel>().text = typeStringList[i];
    }

    //卡牌例表
    heroBgDic = new Dictionary<int, GameObject>();
    for (int i = 1; i <= FORMATION_POS; i++) {
      heroBgDic.Add(i, transform.Find("formation/grid_" + i + "/heroSprite").gameObject);
    }

    _nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
    _fightPointLabel = CommonUtil.GetComponent<UILabel>(transform, "fightPointLabel");

    transform.Find("Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵型参考");
    transform.Find("Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("首次通关玩家信息:");
    transform.Find("Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("通关阵容:");
    transform.Find("Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("主角技能:");
  }

  protected override void OnShow() {
    base.OnShow();
    HeroFubenProxy.AddEventListener("HeroFubenFirstHeroModel", OnGetHeroModel);
    // The panel's data is cast to the id that the proxy requests.
    SingletonInstance<HeroFubenProxy>.Instance.RequestFirstHeroModel((uint)data);
  }

  protected override void OnHide() {
    base.OnHide();
    HeroFubenProxy.RemoveEventListener("HeroFubenFirstHeroModel", OnGetHeroModel);
  }

  /**
     * 获取阵型
     * */
  private void OnGetHeroModel(BaseEvent e) {
    HeroFubenEvent _evt = (HeroFubenEvent)e;
    _model = (HeroFubenFirstHeroModel)_evt.data;
    UpdateView();
  }

  private void UpdateView() {
    _nameLabel.text = _model.UserName;
    _fightPointLabel.text = _model.fightPoint.ToString();
    //技能
    int pCount = _model.skillList.Count;
    // The skill list must hold at least two ids here, since both are read without a length check.
    skillGrid1.SkillID = (int)_model.skillList[0];
    skillGrid2.SkillID = (int)_model.skillList[1];
    // Only the first three of the five passes fill cells. Id i + 2 goes to passive cell i, which
    // is hidden when the list is too short or the id is 0.
    for (int i = 0; i < SKILL_COUNT; i++) {
      if (i < BEI_DONG_COUNT) {
        SkillGrid grid = skillGridList[i];
        if (i + 2 < pCount) {
          if (_model.skillList[i + 2] != 0) {
            grid.SkillID = (int)_model.skillList[i + 2];
            grid.gameObject.SetActive(true);
          }
          else {
            grid.gameObject.SetActive(false);
          }
        }
        else {
          grid.gameObject.SetActive(false);
        }
      }
    }
    //卡牌
    for (int i = 1; i <= FORMATION_POS; i++) {
      // A slot is filled when the model's hero list has a hero whose Index equals the slot number.
      HeroInfo heroInfo = CheckIsContainHeroInfo(i);
      if (heroInfo != null) {
        // A filled slot hides the empty background and shows the hero sprite that holds the card;
        // an empty slot does the reverse.
        heroBgDic[i].transform.parent.Find("bgSprite").gameObject.SetActive(false);
        heroBgDic[i].SetActive(true);
        // A hero grid is created once per slot and reused on later updates.
        HeroGrid grid;
        if (!heroGridDic.TryGetValue(i, out grid) || grid == null) {
          grid = HeroGrid.GetHeroGrid();
          heroGridDic[i] = grid;
        }
        grid.transform.parent = heroBgDic[i].transform;
        grid.transform.localPosition = new Vector3(-76, 100);
        grid.transform.localScale = new Vector3(0.9f, 0.9f);
        grid.IsShowName = true;
        grid.Info = heroInfo;
        NguiUtil.BringToTop(heroBgDic[i].gameObject, grid.gameObject);
      }
      else {
        heroBgDic[i].transform.parent.Find("bgSprite").gameObject.SetActive(true);
        heroBgDic[i].SetActive(false);
      }
    }
  }

  /// <summary>
  /// Linear search of the model's hero list; returns the first hero with that Index, or null.
  /// </summary>
  private HeroInfo CheckIsContainHeroInfo(int index) {
    foreach (HeroInfo info in _model.heroList) {
      if (info.Index == index) {
        return info;
      }
    }
    return null;
  }
}
