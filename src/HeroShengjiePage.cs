/*
 * Shows a hero's next quality step: current and next-step values for five attributes, the required
 * items with owned counts, a level requirement, and an advance button that is greyed or given a
 * red point. OnAwake builds four item grids and the fixed labels once. SetInfo and the item,
 * change and 5010 events all lead to Refresh, which rebuilds the whole view from currentInfo.
 * Requirements come from HeroShengjieXML keyed by the current quality, and the top quality is
 * detected when no entry exists for quality + 1. The static checks are shared by the button
 * handler and NeedRedPoint.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroShengjiePage : BaseHeroPage 
{
    private const int MAX_RATE = 100;

    private Transform qualitySprite;
    private Transform itemGrid;
    /// <summary>
    /// Created once in OnAwake and reused by every Refresh, which indexes them 0 to 3 directly, so
    /// Refresh assumes a requirement entry lists at most four items.
    /// </summary>
    private List<ItemGrid> itemGridList;
    private GuideInfo guideInfo;
    /// <summary>
    /// Attached at most once, to the first item grid that Refresh makes visible.
    /// </summary>
    private GuideInfo itemGuideInfo;

    private GameObject maxJie;

    /// <summary>
    /// Looked up once per instance and written into all five attribute value labels when the hero
    /// is at top quality.
    /// </summary>
    private string MAX_JIE = LanguageXml.GetLanguage("最高阶");

    public HeroShengjiePage() : base() {

    }
    public override void OnAwake()
    {
        qualitySprite = transform.FindChild("qualitySprite");

        maxJie = transform.FindChild("maxJie").gameObject;
        // Stays hidden until Refresh finds the hero at top quality.
        maxJie.SetActive(false);

        itemGrid = transform.FindChild("itemGrid");
        itemGridList = new List<ItemGrid>();
        // The local itemGrid hides the field of the same name, so the container is reached through
        // this.itemGrid.
        for (var i = 0; i < 4; i++) {
           ItemGrid itemGrid = ItemGrid.GetItemGrid();
           itemGrid.transform.parent = this.itemGrid;
           itemGrid.transform.localScale = Vector3.one * 0.8f;
           NguiUtil.BringToTop(gameObject,itemGrid.gameObject);
           // All four grids share one handler, which reads the clicked grid's own Info.
           UIEventListener.Get(itemGrid.gameObject).onClick = OnItemClick;
           itemGridList.Add(itemGrid);

        }

        (transform.FindChild("max/Label").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("品质已达到最高");
        (transform.FindChild("next/shengjieLabel").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("升阶到");
        (transform.FindChild("next/addLabel").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("的属性加成：");
        (transform.FindChild("qualityLabel").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("升阶需求");
        (transform.FindChild("maxJie/lab0").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("恭喜！");
        (transform.FindChild("maxJie/lab1").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("该侠客已升阶至最高阶");
        (transform.FindChild("zizhiSprite/Label").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("资质");
        (transform.FindChild("qualitySprite/Label").gameObject.GetComponent<UILabel>()).text = LanguageXml.GetLanguage("升阶");
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_1/Label").text = LanguageXml.GetLanguage("生命资质：");
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_2/Label").text = LanguageXml.GetLanguage("外攻资质：");
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_3/Label").text = LanguageXml.GetLanguage("外防资质：");
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_4/Label").text = LanguageXml.GetLanguage("内攻资质：");
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_5/Label").text = LanguageXml.GetLanguage("内防资质：");

        UIEventListener.Get(qualitySprite.gameObject).onClick = OnQualityClick;
        UIEventListener.Get(transform.FindChild("zizhiSprite").gameObject).onClick = OnZizhiClick;

        // 引导
        if (null == guideInfo) {
            // The null check keeps repeated OnAwake calls from attaching a second guide entry.
            guideInfo = GuideUtils.AddGuideInfo(qualitySprite.gameObject, 50072);
        }
    }

    public override void SetInfo( HeroInfo info ) {
        base.SetInfo( info );
        // Refresh reads currentInfo, so it runs after the base call.
        Refresh();
    }

    public override void OnShow()
    {
        base.OnShow();
		// Each listener added here is removed again in OnHide, so the page only reacts to item and
		// 5010 events while shown.
		ItemManager.AddEventListener( "ItemUpdate", OnBagUpdate );
        ItemManager.AddEventListener("ItemChange", OnItemChange);
        SocketManager.AddCmdListener(5010, OnCmd_5010);
    }

    public override void OnHide()
    {
        base.OnHide();
        ItemManager.RemoveEventListener("ItemUpdate", OnBagUpdate);
        ItemManager.RemoveEventListener("ItemChange", OnItemChange);
        SocketManager.RemoveCmdListener(5010, OnCmd_5010);
    }

    /// <summary>
    /// Returns early without a transform or hero, then hides both the max and next panels so only
    /// the branch chosen below shows one.
    /// </summary>
    private void Refresh() {
        if( transform == null ) {
            return;
        }
        if(currentInfo == null) {
            return;
        }
        transform.FindChild("max").gameObject.SetActive(false);
        transform.FindChild("next").gameObject.SetActive(false);

        if( IsMaxQuality( currentInfo ) ) { 	// 最高阶不显示下级加成
            transform.FindChild("max").gameObject.SetActive(true);

            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_1/valueLabel").text = MAX_JIE;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_2/valueLabel").text = MAX_JIE;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_3/valueLabel").text = MAX_JIE;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_4/valueLabel").text = MAX_JIE;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_5/valueLabel").text = MAX_JIE;

            var qualityLabel = CommonUtil.GetComponent<UILabel>(transform, "qualityLabel");
            var limitLabel = CommonUtil.GetComponent<UILabel>(transform, "limitLabel");
            // Same position the other branch uses when no level limit text is shown.
            qualityLabel.transform.localPosition = new Vector3(175, 118);
            qualityLabel.text = limitLabel.text = string.Empty;

            for (var i = 0; i < 4; i++ ) {
                var itemGrid = itemGridList[i];
                itemGrid.gameObject.SetActive(false);
            }
            maxJie.SetActive(true);
        }else {
            HeroConf heroConf = ConfigManager.Instance.heroConfMap[currentInfo.HeroID];
            transform.FindChild("next").gameObject.SetActive(true);
            int nextQuality = currentInfo.Quality + 1;
            CommonUtil.GetComponent<UILabel>(transform, "next/nextLabel").text = HeroQuality.GetQualityName(nextQuality);

            // Each attribute shows GetQualityValue at the current quality and the difference to
            // quality + 1; with base 2, growth 0.5 and qualityAdd 1, quality 3 gives 400 and
            // quality 4 gives 500, so the labels read 400 and +100.
            int value = 0;
            float addValue = 0;
            // 当前属性值
            value = GetQualityValue(heroConf.bloodGrowth, heroConf.growth, currentInfo.Quality, heroConf.qualityAdd);
            // 加成
            addValue = GetQualityValue(heroConf.bloodGrowth, heroConf.growth, currentInfo.Quality + 1, heroConf.qualityAdd) - value;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_1/valueLabel").text = value.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_1/valueLabel2").text = "+" + addValue;

            // 当前属性值
            value = GetQualityValue(heroConf.atkGrowth, heroConf.growth, currentInfo.Quality, heroConf.qualityAdd);
            // 加成
            addValue = GetQualityValue(heroConf.atkGrowth, heroConf.growth, currentInfo.Quality + 1, heroConf.qualityAdd) - value;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_2/valueLabel").text = value.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_2/valueLabel2").text =  "+" + addValue;

            // 当前属性值
            value = GetQualityValue(heroConf.defGrowth, heroConf.growth, currentInfo.Quality, heroConf.qualityAdd);
            // 加成
            addValue = GetQualityValue(heroConf.defGrowth, heroConf.growth, currentInfo.Quality + 1, heroConf.qualityAdd) - value;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_3/valueLabel").text = value.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_3/valueLabel2").text = "+" + addValue;

            // 当前属性值
            value = GetQualityValue(heroConf.magicAtkGrowth, heroConf.growth, currentInfo.Quality, heroConf.qualityAdd);
            // 加成
            addValue = GetQualityValue(heroConf.magicAtkGrowth, heroConf.growth, currentInfo.Quality + 1, heroConf.qualityAdd) - value;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_4/valueLabel").text = value.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_4/valueLabel2").text = "+" + addValue;

            // 当前属性值
            value = GetQualityValue(heroConf.magicDefGrowth, heroConf.growth, currentInfo.Quality, heroConf.qualityAdd);
            // 加成
            addValue = GetQualityValue(heroConf.magicDefGrowth, heroConf.growth, currentInfo.Quality + 1, heroConf.qualityAdd) - value;
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_5/valueLabel").text = value.ToString();
            CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_5/valueLabel2").text = "+" + addValue;

            UILabel qualityLabel = CommonUtil.GetComponent<UILabel>(transform,"qualityLabel");
            UILabel limitLabel = CommonUtil.GetComponent<UILabel>(transform,"limitLabel");
            qualityLabel.text = LanguageXml.GetLanguage("升阶需求");
            maxJie.SetActive(false);
            // The entry for the current quality holds what is needed to reach the next one.
            HeroShengjieConf shengjieConf = HeroShengjieXML.GetShengjieConf( currentInfo.Quality );
            // Below the required level the quality label moves left to make room for the level
            // text; otherwise the text is cleared.
            if(currentInfo.Level < shengjieConf.level ) {
                qualityLabel.transform.localPosition = new Vector3(50, 118);
                limitLabel.text = LanguageXml.GetLanguage("（") + shengjieConf.level + LanguageXml.GetLanguage("级开启）");
            }else {
                qualityLabel.transform.localPosition = new Vector3(175, 118);
                limitLabel.text = string.Empty;
            }

            // Grids past the entry's item count are hidden, so fewer than four requirements leave
            // empty slots out of view.
            for (var i = 0; i < 4; i++) {
                var itemGrid = itemGridList[i];
                if( i < shengjieConf.itemList.Count ) {
                    itemGrid.gameObject.SetActive(true);

                    // 引导
                    if (null == itemGuideInfo) {
                        itemGuideInfo = GuideUtils.AddGuideInfo(itemGrid.gameObject, 60021);
                    }

                    var itemInfo = shengjieConf.itemList[i];
                    itemGrid.Info = itemInfo;
                    // The owned count takes one color when it covers the need and the other when
                    // short, followed by /need.
                    if ( ItemManager.GetItemCnt(itemInfo.ID) >= itemInfo.Count ) {
                        itemGrid.Label = NguiUtil.GetColorString( ItemManager.GetItemCnt(itemInfo.ID).ToString(), "00a03c" ) + "/" + itemInfo.Count;
                    } else {
                        itemGrid.Label = NguiUtil.GetColorString( ItemManager.GetItemCnt(itemInfo.ID).ToString(), "ff0000" ) + "/" + itemInfo.Count;
                    }
                }else {
                    itemGrid.gameObject.SetActive(false);
                }

            }
            // Visible grids sit 180 apart starting at x = 0 inside the container.
            for (var i = 0; i < shengjieConf.itemList.Count; i++) {
                 var itemGrid = itemGridList[i];
                 itemGrid.transform.localPosition = new Vector3( i * 180 , 0);
            }
             // Centers the row by count with integer division; three items give 175 - (540 - 40) /
             // 2 = -75, two give 175 - 160 = 15.
             itemGrid.transform.localPosition = new Vector3(175 - (shengjieConf.itemList.Count * 180  - 40 ) / 2, 55);
        }
        // Same checks and order as OnQualityClick; the || stops at IsMaxQuality, so at top quality
        // the level and item checks are not evaluated.
        if( IsMaxQuality( currentInfo ) || !IsQualityLevelEnough( currentInfo ) || !IsQualityItemEnough( currentInfo ) ) {
            NguiUtil.SetGrey(qualitySprite.gameObject, true);
            GameObject.Destroy(qualitySprite.gameObject.GetComponent<RedPoint>());
        }else {
            NguiUtil.SetGrey(qualitySprite.gameObject, false);
            // The check avoids adding a second RedPoint on repeated refreshes.
            if(qualitySprite.gameObject.GetComponent<RedPoint>() == null) {
                qualitySprite.gameObject.AddComponent<RedPoint>();
            }
        }

    }
    private void OnBagUpdate(BaseEvent e) {
		ItemEvent evt = (ItemEvent)e;
		// Only HERO_PART updates matter here; other item types are ignored.
		if ( evt.ItemType != ItemEnum.HERO_PART ) {
			return;
		}
        // After the first matching update this listener stays off until OnShow adds it again,
        // while ItemChange and 5010 still refresh.
        ItemManager.RemoveEventListener("ItemUpdate", OnBagUpdate);
        Refresh();
    }
    private void OnItemClick(GameObject obj) {
        // Guide state is updated before the tip, on every item click.
        GuideUtils.UpdateGuideInfo(obj);
        ItemGrid itemGrid = obj.GetComponent<ItemGrid>();
        // A grid with no Info does nothing.
        if (itemGrid.Info != null) {
            ItemDropTips.Show(itemGrid.Info.ID);
        }
    }
    /// <summary>
    /// Checks run in order network state, top quality, level, items; only when all pass is the
    /// request sent, and the guide is updated whatever the outcome.
    /// </summary>
    private void OnQualityClick(GameObject obj) {
        if(null == currentInfo) {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
        }else if( IsMaxQuality( currentInfo ) ) {
            PopGetItem.ShowSimplePop( LanguageXml.GetLanguage("侠客品质已达到最高！"),1.5f);
       	}else if( !IsQualityLevelEnough( currentInfo )) {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("侠客等级不足！"), 1.5f);
        }else if( !IsQualityItemEnough( currentInfo ) ) {
             PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("升阶所需物品不足！"), 1.5f);
        }else {
            // Sends the hero instance ID; the reply on 5010 triggers Refresh.
            SocketManager.Send(5009, currentInfo.ID);
        }
        GuideUtils.UpdateGuideInfo(obj);
    }

    private void OnZizhiClick( GameObject go ) {
        if( currentInfo == null ){
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }

        ModuleManager.Show(ModuleEnum.UI_HERO_QUALIFICATION_PANEL, currentInfo, false, false, true);
    }

    //侠客数据刷新
    private void OnItemChange(BaseEvent e) {
        Refresh();
    }

    // 侠客进阶后返回的结果
    private void OnCmd_5010(BaseEvent e) {
        Refresh();
    }

    // 是否已是最高品质
    private static bool IsMaxQuality( HeroInfo info ) {
        // Top quality means there is no requirement entry for the next quality.
        return null == HeroShengjieXML.GetShengjieConf(info.Quality + 1);
    }
    // 是否品质等级满足
    private static bool IsQualityLevelEnough( HeroInfo info ) {
        HeroShengjieConf shengjieConf = HeroShengjieXML.GetShengjieConf( info.Quality );
        // Needs an entry for the current quality, which callers ensure by testing IsMaxQuality
        // first.
        return info.Level >= shengjieConf.level;
    }
    // 进阶材料是否足够
    private static bool IsQualityItemEnough( HeroInfo info ) {
        HeroShengjieConf shengjieConf = HeroShengjieXML.GetShengjieConf( info.Quality );
		// An entry with an empty item list counts as enough.
		foreach( var itemInfo in shengjieConf.itemList ) {
            if( ItemManager.GetItemCnt(itemInfo.ID) < itemInfo.Count ) {
                return false;
            }
		}
        return true;
    }

    private int GetQualityValue( float baseProp, float growth, int quality, float qualityAdd ) {
        //(基础*(1+成长*(品质-1)^出彩))*100
        return (int)(baseProp * (1+ growth * Math.Pow((quality - 1), qualityAdd)) * 100);
    }
    public static bool NeedRedPoint(HeroInfo info)
    {
        bool flag = true;
        // Returns false until the quality feature is open, whatever the hero's state.
        if(!AppOpenManager.Contains((int)AppType.HERO_UP_QUALITY))
        {
            return false;
        }
        else
        {
            // == binds tighter than &&, so flag is compared only with the item check and the
            // result is the three checks joined by and.
            return !IsMaxQuality(info) && IsQualityLevelEnough(info) && IsQualityItemEnough(info) == flag;
        }
    }
}
