/*
 * Shows the details of one hero dungeon level in a popup. It takes a HeroFubenConf from the data
 * passed on show, looks up the linked FubenConf, and fills in the title, exp and gold rewards, and
 * the recommended fight power. It then lays out nine enemy head cells from the first team of that
 * dungeon. OnAwake must run first, because it caches the labels and grid that UpdateView writes
 * to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroFubenLevelInfoPanel : AppModule {

    private UIGrid _monsterGrid;
    private UILabel _titleTxt;
    private UILabel _expTxt;
    private UILabel _fightPointTxt;
    private UILabel _goldTxt;
    private HeroFubenConf _conf;
	private FubenConf _fubenConf;

	public HeroFubenLevelInfoPanel () {
    }

    /// <summary>
    /// Caches the labels and grid by child name and sets the fixed localized captions once. The
    /// close button calls Hide.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
		CloseButton.AddCloseButton (base.transform, Hide, null);
        _titleTxt = base.transform.Find("titleTxt").gameObject.GetComponent<UILabel>();
        _expTxt = base.transform.Find("expTxt").gameObject.GetComponent<UILabel>();
        _fightPointTxt = base.transform.Find("fightPointTxt").gameObject.GetComponent<UILabel>();
        _goldTxt = base.transform.Find("goldTxt").gameObject.GetComponent<UILabel>();
        _monsterGrid = base.transform.Find("monsterGrid").gameObject.GetComponent<UIGrid>();
        base.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("建议战斗力");
        base.transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("铜币奖励");
        base.transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("经验奖励");
        base.transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("掉落物品");
        base.transform.Find("dropDesTxt1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("概率获得");
        base.transform.Find("dropDesTxt2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一级宝石");
    }

    /// <summary>
    /// Runs on every show. It rebuilds the monster grid from scratch, so heads from an earlier
    /// level never stay behind.
    /// </summary>
    private void UpdateView()
    {
        // Cell i shows the monster whose formation Index equals entry i. For example, cell 0 shows
        // Index 7 and cell 4 shows Index 5.
        List<int> fubenMonsterIndex = new List<int>() { 7, 4, 1, 8, 5, 2, 9, 6, 3 };
        _titleTxt.text = LanguageXml.GetLanguage("第") + _conf.id.ToString() + LanguageXml.GetLanguage("关");
		// This must be set before GetFightPoint runs, because that method reads _fubenConf.
		_fubenConf = SingletonInstance<ConfigManager> .Instance.fubenMap [_conf.fubenId];
		_expTxt.text = _fubenConf.ExpBonus.ToString();
		_goldTxt.text = _fubenConf.GoldBonus.ToString();
        _fightPointTxt.text = GetFightPoint().ToString();

        NguiUtil.RemoveGridAllChildren(_monsterGrid);

		// Only the first team of the dungeon group is shown.
		List<AIHeroInfo> monsters = _fubenConf.GroupInfo.TeamList [0].HeroList;

        for (int i=0;i<9;i++)
        {
            MonsterHeadGrid mhg = MonsterHeadGrid.GetMonsterHeadGrid();
            _monsterGrid.AddChild(mhg.transform);
            mhg.transform.localScale = Vector3.one;

            NguiUtil.BringToTop(this.gameObject, mhg.gameObject);
            // A cell with no matching monster keeps a null Info. If two monsters share an Index,
            // the later one in the list wins.
            mhg.Info = null;
            foreach (AIHeroInfo monster in monsters)
			{
                if (monster.Index == fubenMonsterIndex[i])
                {
                    mhg.Info = monster;
                }
            }
        }
    }

    /// <summary>
    /// The recommended power is the dungeon's minimum power, taken from _fubenConf as set by
    /// UpdateView.
    /// </summary>
    private int GetFightPoint()
    {
		return _fubenConf.fbMinPower;
    }

    protected override void OnShow()
    {
        base.OnShow();
         _conf = (HeroFubenConf)data;
        UpdateView();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }
}
