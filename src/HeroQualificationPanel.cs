/*
 * Shows a hero's five aptitude values at its current quality and the gain each value would get
 * from the next quality step. OnShow computes each value with GetQualityValue. When
 * HeroShengjieXML has no config for quality + 1, the gain column shows the top-rank text instead.
 * Clicking anywhere on the panel closes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroQualificationPanel : AppModule
{

    private const int MAX_RATE = 100;

    UILabel tipTxt;
    UILabel qualityTxt;

    protected override void OnAwake()
    {
        tipTxt = transform.Find("tipTxt").gameObject.GetComponent<UILabel>();
        qualityTxt = transform.Find("qualityTxt").gameObject.GetComponent<UILabel>();

        UIEventListener.Get(transform.gameObject).onClick = OnClosePanel;

        tipTxt.text = LanguageXml.GetLanguage("升阶至         的资质加成");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升阶可提升侠客当前属性和资质");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("生命资质：");
        transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("外攻资质：");
        transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("外防资质：");
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("内攻资质：");
        transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("内防资质：");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        HeroInfo heroInfo = data as HeroInfo;
        HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroInfo.HeroID];

        // Index i of this list feeds curPropTxt i and addPropTxt i, so the five entries must stay
        // in this order.
        List<float> propGrowthList = new List<float> { heroConf.bloodGrowth, heroConf.atkGrowth, heroConf.defGrowth, heroConf.magicAtkGrowth, heroConf.magicDefGrowth };
        List<int> curValueList = new List<int>();
        int qualityValue;
        for (int i = 0; i < 5; i++)
        {
            qualityValue = GetQualityValue(propGrowthList[i], heroConf.growth, heroInfo.Quality, heroConf.qualityAdd);
            curValueList.Add(qualityValue);
            transform.Find("curPropTxt" + i).gameObject.GetComponent<UILabel>().text = qualityValue.ToString();
        }
        // A missing config for the next quality is treated as the top rank.
        if (HeroShengjieXML.GetShengjieConf(heroInfo.Quality + 1) == null)
        {
            qualityTxt.gameObject.SetActive(false);
            tipTxt.text = LanguageXml.GetLanguage("最高阶资质加成");

            for (int i = 0; i < 5; i++)
            {
                transform.Find("addPropTxt" + i).gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("最高阶");
            }
        }
        else
        {
            qualityTxt.gameObject.SetActive(true);
            tipTxt.text = LanguageXml.GetLanguage("升阶至         的资质加成");
            qualityTxt.text = HeroQuality.GetQualityName(heroInfo.Quality + 1);

            for (int i = 0; i < 5; i++)
            {
                // The gain is the value at quality + 1 minus the stored current value. With the
                // figures traced at GetQualityValue, quality 4 gives 228, so the label reads
                // "+60".
                transform.Find("addPropTxt" + i).gameObject.GetComponent<UILabel>().text = "+" + (GetQualityValue(propGrowthList[i], heroConf.growth, heroInfo.Quality + 1, heroConf.qualityAdd) - curValueList[i]);
            }
        }

        base.OnShow();
    }

    /// <summary>
    /// Computes baseProp * (1 + growth * (quality - 1)^qualityAdd) * MAX_RATE and truncates the
    /// result to int. For example, baseProp 1.2, growth 0.1, quality 3 and qualityAdd 2 give 2^2 =
    /// 4, then 1.4 * 1.2 = 1.68, then 168. At quality 1 the power term is 0 for a positive
    /// qualityAdd.
    /// </summary>
    private int GetQualityValue(float baseProp, float growth, int quality, float qualityAdd)
    {
        return (int)(baseProp * (1 + growth * Math.Pow(quality - 1, qualityAdd)) * MAX_RATE);
    }

    void OnClosePanel(GameObject go)
    {
        Hide();
    }
}
