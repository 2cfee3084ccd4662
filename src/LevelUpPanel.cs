/*
 * Shows a level-up: data is a List<HeroInfo> in which entry 0 gives the current stats and entry 1
 * gives the added stats and the new level. OnShow fills six current and six added labels and hides
 * the added ones. Once the particle is ready, ShowAddPropEffect reveals one added label per tick
 * every 0.1 seconds and moves the particle down to each row. Closing only works after all six are
 * revealed. At the set level it also writes per-user guide keys into MainMenu.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpPanel : AppModule
{
    /// <summary>
    /// Six stats in a fixed order (Force, BloodOf, AtkOf, DefOf, MagicAtkOf, MagicDefOf), matching
    /// the label suffixes 0 to 5.
    /// </summary>
    const int MAX_PROP_NUM = 6;
    /// <summary>
    /// The level at which OnShow writes the MainMenu guide keys.
    /// </summary>
    public static readonly int showCampGuidePanelBylv = 15;

    /// <summary>
    /// Index of the next added label to reveal. Reaching MAX_PROP_NUM ends the animation.
    /// </summary>
    private int propEffectCount = 0;
    private bool isShowAll = false;
    private List<GameObject> addPropTxtList;
    private NguiParticle upPguiParticle;

    public LevelUpPanel()
	{

    }

    protected override void OnShow()
    {
        // Needs at least two entries. Entry 1 also gives the level shown in the title.
        List<HeroInfo> heroInfos = data as List<HeroInfo>;

        List<int> curPropList = new List<int>() {
                heroInfos[0].Force, 
                heroInfos[0].BloodOf, 
                heroInfos[0].AtkOf, 
                heroInfos[0].DefOf, 
                heroInfos[0].MagicAtkOf,
                heroInfos[0].MagicDefOf    
         };
        List<int> addPropList = new List<int>() { 
            heroInfos[1].Force, 
            heroInfos[1].BloodOf, 
            heroInfos[1].AtkOf, 
            heroInfos[1].DefOf, 
            heroInfos[1].MagicAtkOf, 
            heroInfos[1].MagicDefOf 
        };

        // Rebuilt on each show, so index i always refers to addPropTxt i.
        addPropTxtList = new List<GameObject>();
        for (int i = 0; i < MAX_PROP_NUM; i++)
        {
            transform.Find("Panel2/curPropTxt" + i).gameObject.GetComponent<UILabel>().text = curPropList[i].ToString();
            GameObject addPropTxt = transform.Find("Panel2/addPropTxt" + i).gameObject;
            addPropTxt.SetActive(false);
            addPropTxt.GetComponent<UILabel>().text = addPropList[i].ToString();
            addPropTxtList.Add(addPropTxt);
        }
        transform.Find("Panel1/titleTexture/levelTxt").gameObject.GetComponent<UILabel>().text = heroInfos[1].Level.ToString();
        // Reset so that reopening replays the reveal and blocks closing again until it ends.
        isShowAll = false;
        propEffectCount = 0;

        // The callback runs once the particle is ready. It reveals row 0 at once, then repeats
        // every 0.1 seconds.
        upPguiParticle = NguiParticle.GetParticle("10001219", null, (go) =>
        {
            if (IsHide)
            {
                return;
            }
            ShowAddPropEffect();
            SetInterval.Start(this.ShowAddPropEffect, 0.1f, true);
        });
        upPguiParticle.transform.parent = this.transform;
        transform.Find("Label").gameObject.GetComponent<UILabel>().text =  LanguageXml.GetLanguage("点击屏幕任意空白位置关闭");
        transform.Find("Panel2/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力：");
        transform.Find("Panel2/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("生命：");
        transform.Find("Panel2/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("外攻：");
        transform.Find("Panel2/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("外防：");
        transform.Find("Panel2/UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("内攻：");
        transform.Find("Panel2/UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("内防：");
        base.OnShow();

        //	从第一个标签引导后 当等级15级时自动引导去布阵
        if (null != Global.ActorInfo)
        {
            if (Global.ActorInfo.Level == LevelUpPanel.showCampGuidePanelBylv)
            {
                // Each key has the UserID appended, so each account gets its own value.
                MainMenu.isShowTipsGuideByCampPanel = "isShowTipsGuideByCampPanel" + Global.ActorInfo.UserID;
                MainMenu.isShowTipsGuideByClickCampBtn = "isShowTipsGuideByClickCampBtn" + Global.ActorInfo.UserID;
            }

        }
    }

    protected override void OnHide()
    {
        // Stops the timer in case the panel hides before all rows are revealed.
        SetInterval.Clear(this.ShowAddPropEffect);
        ModuleManager.showDelayPanelNow();
        base.OnHide();
    }

    private void ShowAddPropEffect()
    {
        // Seven calls in all: calls 1 to 6 reveal rows 0 to 5. The seventh, with the count at 6,
        // sets isShowAll and stops the timer; the count still rises to 7.
        if (propEffectCount == MAX_PROP_NUM)
        {
            isShowAll = true;
            SetInterval.Clear(this.ShowAddPropEffect);
        }
        else
        {
            if (upPguiParticle.transform != null)
            {
                // y = 145 - 60 * row, so row 0 sits at 145 and row 5 at -155.
                upPguiParticle.transform.localPosition = new Vector3(165, 145 - 60 * propEffectCount);
            }
            addPropTxtList[propEffectCount].SetActive(true);
        }
        propEffectCount++;
    }

    protected override void OnClose()
    {
        // Closing is ignored until every added label has been revealed.
        if (isShowAll)
        {
            this.Hide();
        }
    }
}
