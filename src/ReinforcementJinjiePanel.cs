/*
 * Shows one reinforcement skill's quality step: its name, a bonus per attribute with a preview of
 * the next step, the six material slots the step needs, and an upgrade button. OnShow registers
 * protocol and item listeners and asks ItemManager to refresh the bag. The first ItemUpdate event
 * then reads the skill id from data and calls Refresh, so nothing is drawn before that event.
 * Later item changes and the server's skill refresh call Refresh again, each one frame later
 * through Main.RunInNextFrame. The upgrade button checks the cap and the materials locally, then
 * sends stReqUpCompSkill_CS; error replies become alarms.
 */
using ProtoMsg;
using System.Collections.Generic;
using UnityEngine;

public class ReinforcementJinjiePanel : AppModule
{
    /// <summary>
    /// Read from data in OnItemUpdate; every Refresh and upgrade request looks the skill up by this
    /// id.
    /// </summary>
    private uint skillID;
    private UILabel nameLabel;
    private UILabel attributeLabel;
    private UIGrid itemGrid;
    private GameObject qualityButton;
    /// <summary>
    /// Holds exactly six slots, built in OnAwake; Refresh indexes 0 to 5 and never grows the list.
    /// </summary>
    private List<ItemGrid> itemGridList = new List<ItemGrid>();

    #region Awake, Show Hide Close
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        attributeLabel = CommonUtil.GetComponent<UILabel>(transform, "attributeLabel");
        itemGrid = CommonUtil.GetComponent<UIGrid>(transform, "itemGrid");
        qualityButton = transform.Find("qualityButton").gameObject;
        // Six slots are made once, scaled to 0.85 and given the same click handler; Refresh only
        // clears and refills them.
        for (int i = 0; i < 6; i++)
        {
            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            this.itemGrid.AddChild(itemGrid.transform);
            itemGrid.Clear();
            itemGrid.transform.localScale = Vector3.one * 0.85f;
            NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
            UIEventListener.Get(itemGrid.gameObject).onClick = OnItemClick;
            this.itemGridList.Add(itemGrid);
        }
        UIEventListener.Get(qualityButton.gameObject).onClick = OnQualityClick;
        transform.Find("qualityButton/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("升阶");

    }

    protected override void OnShow()
    {
        ProtoManager.AddMsgListener<ProtoMsg.stRefCompSkill_SC>(OnstRefCompSkill_SC);
        ProtoManager.AddMsgListener<ProtoMsg.stRetCompSkillOpEr_SC>(OnstRetCompSkillOpEr_SC);
        ItemManager.AddEventListener("ItemChange", OnItemChange);
        ItemManager.AddEventListener("ItemUpdate", OnItemUpdate);

        // Triggers the ItemUpdate event that OnItemUpdate waits for before the first Refresh.
        ItemManager.UpdateList(ItemEnum.BAG);

    }

    protected override void OnHide()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRefCompSkill_SC>(OnstRefCompSkill_SC);
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetCompSkillOpEr_SC>(OnstRetCompSkillOpEr_SC);
        ItemManager.RemoveEventListener("ItemChange", OnItemChange);
        ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
    }

    #endregion

    private void OnItemUpdate(BaseEvent e)
    {
        // Unsubscribes itself, so only the first bag update after OnShow sets skillID; later
        // refreshes come from ItemChange and the server message.
        ItemManager.RemoveEventListener("ItemUpdate", OnItemUpdate);
        Main.RunInNextFrame(() =>
        {
            this.skillID = (uint) data;
            Refresh();
        });
    }

    private void Refresh()
    {
        stCompSkillMsg info = ReinforcementManager.GetInfo((int) this.skillID);
        ReinforcementConf config = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[(int)info.skillid];

        nameLabel.text = ReinforcementQuality.GetQualityName(info);
        nameLabel.effectColor = QualityColor.GetOutlineColor(ReinforcementQuality.GetQualityType((int)info.qualv));
        string attribute = string.Empty;
        if (config.AttributeList.Count > 0)
        {
            foreach (int attributeType in config.AttributeList)
            {
                // Each attribute line shows the bonus for the current quality, plus the next
                // quality's bonus in green unless the skill is at the cap.
                attribute += HeroAttribute.GetDes(attributeType) + "+" + ReinforcementQuality.GetAttributeValue((int)info.qualv);
                if (!IsMaxQuality(info))
                {
                    attribute += LanguageXml.GetLanguage("[00ff00]（升阶+") + ReinforcementQuality.GetAttributeValue((int)info.qualv + 1) + LanguageXml.GetLanguage("）[-]");
                }
                attribute += "\n";
            }
            // Drops the newline after the last attribute, so two attributes give "A+x\nB+y" with
            // no trailing break.
            attribute = attribute.Substring(0, attribute.Length - 1);
        }

        attributeLabel.text = attribute;
        // All six slots are cleared first, so slots beyond the new requirement list stay empty.
        for (int i = 0; i < 6; i++)
        {
            var itemGrid = itemGridList[i];
            itemGrid.Clear();
        }
        if (!IsMaxQuality(info))
        {
            ReinforcementShengjieConf shengjieConfig = ReinforcementShengjieXML.GetShengjieConf((int) info.qualv);
            for (int i = 0; i < 6; i++)
            {
                var itemGrid = itemGridList[i];
                // Requirements past the sixth item are not shown. A slot's count is green when
                // owned meets required and red otherwise; 3 owned of 5 shows a red 3/5.
                if (i < shengjieConfig.itemList.Count)
                {
                    itemGrid.Info = shengjieConfig.itemList[i];
                    if (shengjieConfig.itemList[i].Count <= ItemManager.GetItemCnt(shengjieConfig.itemList[i].ID))
                    {
                        itemGrid.Label = "[00ff00]" + ItemManager.GetItemCnt(shengjieConfig.itemList[i].ID) + "[-]/" + shengjieConfig.itemList[i].Count;
                    }
                    else
                    {
                        itemGrid.Label = "[ff0000]" + ItemManager.GetItemCnt(shengjieConfig.itemList[i].ID) + "[-]/" + shengjieConfig.itemList[i].Count;
                    }
                }
            }
        }
        var needRedPoint = NeedRedPoint(info);
        // The button is greyed whenever NeedRedPoint is false, and the RedPoint component is added
        // only if missing, so it is never doubled.
        NguiUtil.SetGrey(qualityButton.gameObject, !needRedPoint);
        if (needRedPoint)
        {
            if (qualityButton.gameObject.GetComponent<RedPoint>() == null)
            {
                qualityButton.gameObject.AddComponent<RedPoint>();
            }
        }
        else
        {
            Destroy(qualityButton.gameObject.GetComponent<RedPoint>());
        }
    }

    private void OnstRefCompSkill_SC(BaseEvent e)
    {
        // Refreshes the view after the server updates the skill and plays sound 203001.
        Main.RunInNextFrame(() =>
        {
            Refresh();
            SingletonInstance<SoundManager>.Instance.Play(203001);
        });
    }

    private void OnstRetCompSkillOpEr_SC(BaseEvent e)
    {
        ProtoEvent msgEvent = e as ProtoEvent;
        var msg = msgEvent.GetData<ProtoMsg.stRetCompSkillOpEr_SC>();
        // Only three error codes show an alarm; any other code is ignored.
        Main.RunInNextFrame(() =>
        {
            switch (msg.err_code)
            {
                case CompSkillOpError.COMPSKILL_ERR_OBJ:
                    Alarm.Show(LanguageXml.GetLanguage("材料不足！"));
                    break;
                case CompSkillOpError.COMPSKILL_ERROR_QAFULL:
                    Alarm.Show(LanguageXml.GetLanguage("品质已达上限！"));
                    break;
                case CompSkillOpError.COMPSKILL_ERROR_QAHERO:
                    Alarm.Show(LanguageXml.GetLanguage("英雄品阶不够！"));
                    break;
                default:
                    break;
            }
        });
    }

    private void OnItemChange(BaseEvent e)
    {
        Main.RunInNextFrame(() =>
        {
            Refresh();
        });
    }

    private void OnItemClick(GameObject obj)
    {
        ItemGrid itemGrid = obj.GetComponent<ItemGrid>();
        // Empty slots have no Info, so clicking them does nothing.
        if (itemGrid.Info != null)
        {
            ItemDropTips.Show(itemGrid.Info.ID);
        }
    }

    /// <summary>
    /// Checks only the quality cap and the materials before sending; the hero-quality requirement
    /// is left to the server, which can answer with COMPSKILL_ERROR_QAHERO.
    /// </summary>
    private void OnQualityClick(GameObject obj)
    {
        stCompSkillMsg info = ReinforcementManager.GetInfo((int) this.skillID);
        if (IsMaxQuality(info))
        {
            Alarm.Show(LanguageXml.GetLanguage("绝杀技品质已达到最高了！"));
            return;
        }
        if (!IsQualityItemEnough(info))
        {
            Alarm.Show(LanguageXml.GetLanguage("升阶所需物品不足！"));
            return;
        }
        stReqUpCompSkill_CS msg = new stReqUpCompSkill_CS();
        msg.skillid = info.skillid;
        ProtoManager.Send(msg);
    }
    #region Static
    public static bool IsMaxQuality(stCompSkillMsg info)
    {
        // Quality 25 and above counts as the cap.
        return info.qualv >= 25;
    }

    public static bool IsQualityItemEnough(stCompSkillMsg info)
    {
        // The requirement list is keyed by the current quality; every listed item must be owned in
        // at least the listed count, and an empty list counts as enough.
        ReinforcementShengjieConf shengjieConfig = ReinforcementShengjieXML.GetShengjieConf((int) info.qualv);
        foreach (var item in shengjieConfig.itemList)
        {
            if (ItemManager.GetItemCnt(item.ID) < item.Count)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Every hero in the skill's list must be owned and have quality at least qualv; one missing or
    /// weaker hero fails the check, and an empty list passes.
    /// </summary>
    private static bool IsQualityHeroEnough(stCompSkillMsg info)
    {
        ReinforcementConf config = SingletonInstance<ConfigManager>.Instance.reinforcementConfMap[(int)info.skillid];
        foreach (int heroID in config.HeroList)
        {
            HeroInfo heroInfo = HeroManager.GetInfo(heroID);
            if (heroInfo == null)
            {
                return false;
            }
            if (heroInfo.Quality < info.qualv)
            {
                return false;
            }
        }

        return true;
    }

    public static bool NeedRedPoint(stCompSkillMsg info)
    {
        var isQualityMax = true;
        // True only when the skill is below the cap, the materials are all owned and every listed
        // hero meets the quality.
        return !IsMaxQuality(info) && IsQualityItemEnough(info) && IsQualityHeroEnough(info) == isQualityMax;
    }
    #endregion
}
