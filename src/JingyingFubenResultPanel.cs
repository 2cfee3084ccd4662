/*
 * Shows the result for one fuben, whose ID comes in through data, together with the first entry of
 * its FristBonus. On show it starts a two-step refresh: OnHeroUpdate runs after the hero list
 * updates and then requests HERO_PART items. OnHeroPartUpdate then loads the avatar of the hero
 * that item belongs to and fills a slider with the parts owned against the parts needed for the
 * next star. Both handlers remove themselves, so each show runs the chain once. Hiding opens
 * UI_FUBEN on the same fuben type and chapter.
 */
using System;
using UnityEngine;

public class JingyingFubenResultPanel : AppModule
{
    /// <summary>
    /// Star cap. A hero at this star gets a text label instead of a part count.
    /// </summary>
    const int MAX_STAR = 5;

    private ItemGrid itemGrid;
    private ItemInfo itemInfo;
    private ItemConf itemConf;
    private FubenConf fubenConf;

    public JingyingFubenResultPanel()
    {

    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        // The grid is made once here and reused on every show; OnShow changes only its Info.
        itemGrid = ItemGrid.GetItemGrid();
        itemGrid.Select = false;
        itemGrid.gameObject.transform.parent = transform;
        itemGrid.transform.localPosition = new Vector3(-55, 40);
        itemGrid.transform.localScale = itemGrid.transform.localScale * 0.9f;
        NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
        UIEventListener.Get(transform.Find("confirmBtn").gameObject).onClick = OnClosePanel;
        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得足够碎片即可招募");
        transform.Find("UILabel_4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
        base.OnAwake();
    }

    protected override void OnShow()
    {
        // data must hold the fuben ID as a boxed uint for this unboxing cast to succeed.
        uint fubenID = (uint)data;
        fubenConf = ConfigManager.Instance.fubenMap[(int)fubenID];
        // Only the first bonus is shown. Its item's HeroId later selects the hero config and the
        // avatar.
        itemInfo = fubenConf.FristBonus[0];
        itemConf = ConfigManager.Instance.itemConfMap[itemInfo.ID];
        itemGrid.Info = itemInfo;
        transform.Find("fubenNameTxt").gameObject.GetComponent<UILabel>().text = fubenConf.Name;
        // The listener is added before UpdateList is called. The chain continues in OnHeroUpdate.
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();
        base.OnShow();
    }

    protected override void OnHide()
    {
        // Rebuilds the fuben panel data from this fuben's Type and ChapterID, so the player
        // returns to the same chapter.
        FubenPanelData fpd = new FubenPanelData();
        fpd.type = (FubenEnum)fubenConf.Type;
        fpd.chapterID = fubenConf.ChapterID;
        ModuleManager.Show(ModuleEnum.UI_FUBEN, fpd, true, false, true);
        base.OnHide();
    }

    private void OnHeroUpdate(BaseEvent be)
    {
        // Removes itself, then uses the same listen-then-request pattern for HERO_PART items.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        ItemManager.AddEventListener("ItemUpdate", OnHeroPartUpdate);
        ItemManager.UpdateList(ItemEnum.HERO_PART);
    }

    private void OnHeroPartUpdate(BaseEvent be)
    {
        ItemManager.RemoveEventListener("ItemUpdate", OnHeroPartUpdate);
        // The updates may arrive after the panel is hidden. The listener is already removed, so
        // returning here ends the chain.
        if (IsHide)
        {
            return;
        }
        HeroConf heroConf = ConfigManager.Instance.heroConfMap[itemConf.HeroId];
        Avatar.GetAvatar(heroConf.actionResId, transform.Find("topLeft"), transform.Find("bottomRight"),
            GetNewAvatar, transform, 180f, true, true, 0f, 0, true);
        string heroName = heroConf.name;
        HeroInfo myHero = null;
        // If the player owns the hero, myHero is set and its quality name replaces the config
        // name. Otherwise myHero stays null.
        foreach (HeroInfo hero in HeroManager.GetList())
        {
            if (hero.HeroID == itemConf.HeroId)
            {
                myHero = hero;
                heroName = myHero.GetQualityName();
                break;
            }
        }
        transform.Find("heroNameTxt").gameObject.GetComponent<UILabel>().text = heroName;
        int myHeroPartCnt = ItemManager.GetItemCnt(itemInfo.ID);
        int nextStarPartCnt = 0;
        // Not owned: the parts needed are itemCnt at baseStar. Owned: it is the gap between the
        // next star's itemCnt and the current star's. For example, 50 and 30 give 20.
        if (myHero == null)
        {
            nextStarPartCnt = HeroShengxingXML.GetShengxingConf(heroConf.baseStar).itemCnt;
        }
        else
        {
            if (myHero.Star == MAX_STAR)
            {
                // -1 marks the cap. The label below shows a language entry instead of a count.
                nextStarPartCnt = -1;
            }
            else
            {
                nextStarPartCnt = HeroShengxingXML.GetShengxingConf(myHero.Star + 1).itemCnt - HeroShengxingXML.GetShengxingConf(myHero.Star).itemCnt;
            }
        }
        transform.Find("processSlider").gameObject.GetComponent<UISlider>().value = (float)myHeroPartCnt/nextStarPartCnt;
        // Shows "owned/needed", for example "12/20", unless the cap marker -1 is set.
        transform.Find("processSlider/processTxt").gameObject.GetComponent<UILabel>().text = nextStarPartCnt != -1 ? myHeroPartCnt + "/" + nextStarPartCnt : LanguageXml.GetLanguage("满星");
    }

    private void GetNewAvatar(Avatar avatar)
    {
        // The avatar arrives in a callback after loading. It is ignored if the panel has since
        // hidden.
        if (IsHide)
        {
            return;
        }
        avatar.HeroID = itemConf.HeroId;
        avatar.gameObject.AddComponent<AvatarAction>();
        avatar.Depth = 100;
    }

    private void OnClosePanel(GameObject go)
    {
        this.Hide();
    }
}
