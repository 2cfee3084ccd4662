/*
 * One row of the seven-days reward list: a task's description and progress, up to three reward
 * items, and a go button or a claim button. Awake looks up the child widgets, creates the item
 * slots through CreateItemGrid and hooks the clicks. CreateItemGrid, GetReward, GoCompleteTarget
 * and CompleteTarget are virtual so subclasses can change them. Data enters only through the
 * SevenActiveModel setter, which resets both buttons, shows one according to status, builds the
 * name text from the event config entry and fills the item slots. The go button hands the task
 * type to CompleteTarget, which opens the matching feature or shows a not-open tip when that
 * feature's gate is closed.
 */
using ProtoMsg;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SevenDaysRewardGrid : MonoBehaviour
{
    protected UILabel nameTxt;

    protected UILabel stateTxt;

    protected GameObject getBtn;

    protected GameObject goBtn;

    /// <summary>
    /// Number of reward slots. Awake sets it before CreateItemGrid runs, and UpdateItemList fills
    /// at most this many.
    /// </summary>
    protected int itemCount;

    /// <summary>
    /// Factor applied to each item grid's scale when it is created.
    /// </summary>
    protected float itemScale;

    /// <summary>
    /// Passed to each item grid to show or hide its count label.
    /// </summary>
    protected bool isShowCount;

    private UIGrid itemGrid;

    protected List<ItemGrid> itemGridList;

    /// <summary>
    /// Task data last assigned through the setter. GetReward reads its day and act_index, and
    /// GoCompleteTarget reads its type.
    /// </summary>
    private stSevenContent sevenActiveModel;

    private void Awake()
    {
        this.nameTxt = base.transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        this.stateTxt = base.transform.Find("stateTxt").gameObject.GetComponent<UILabel>();
        this.getBtn = base.transform.Find("getBtn").gameObject;
        // goBtn is optional in the prefab, so a click handler is attached only when it exists. The
        // SevenActiveModel setter checks goBtn for null before using it.
        Transform trans = base.transform.Find("goBtn");
        if (trans!=null)
        {
            this.goBtn = trans.gameObject;
            UIEventListener.Get(this.goBtn).onClick = new UIEventListener.VoidDelegate(this.GoCompleteTarget);
        }
        UIEventListener.Get(this.getBtn).onClick = new UIEventListener.VoidDelegate(this.ReqGetReward);
        this.itemGridList = new List<ItemGrid>();
        this.itemGrid = base.transform.Find("itemGrid").gameObject.GetComponent<UIGrid>();
        // These defaults must be set before CreateItemGrid reads them on the next lines.
        this.itemCount = 3;
        this.itemScale = 0.7f;
        this.isShowCount = true;
        this.CreateItemGrid();
    }

    /// <summary>
    /// Creates itemCount item grids, scaled by itemScale and added to the UIGrid. They start hidden
    /// until UpdateItemList gives them data, and clicking one opens its item tip.
    /// </summary>
    protected virtual void CreateItemGrid()
    {
        for (int i = 0; i < this.itemCount; i++)
        {
            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            itemGrid.transform.localScale *= itemScale;
            itemGrid.gameObject.SetActive(false);
            itemGrid.SetCountLableActive(this.isShowCount);
            this.itemGrid.AddChild(itemGrid.transform);
            this.itemGridList.Add(itemGrid);
            NguiUtil.BringToTop(this.gameObject, itemGrid.gameObject);
            UIEventListener.Get(itemGrid.gameObject).onClick = new UIEventListener.VoidDelegate(this.ShowItemInfo);
        }
    }
    /// <summary>
    /// Plays the click sound first, then sends the claim through GetReward.
    /// </summary>
    private void ReqGetReward(GameObject go)
    {
        SoundManager.Instance.Play(307002, false, 0, 0, null, false, false, 2);
        this.GetReward();
    }

    protected virtual  void GetReward()
    {
        // The server identifies the task by day and act_index. The type is not sent.
        SevenDaysActiveProxy.Instance.ReqGetReward(this.sevenActiveModel.day, this.sevenActiveModel.act_index);
    }

    protected virtual void GoCompleteTarget(GameObject go)
    {
        this.CompleteTarget(this.sevenActiveModel.type);
    }

    /// <summary>
    /// Maps a task type to a destination. Types 2 to 27 each lead somewhere, and 0, 1 or anything
    /// above 27 does nothing. Types 2, 4, 17, 26 and 27 open directly; every other branch first
    /// checks AppOpenManager.Contains with its own id and otherwise shows that id's not-open tip.
    /// For example, type 5 with gate 27 open opens the dungeon panel on the JING_YING tab.
    /// </summary>
    protected virtual void CompleteTarget(uint type)
    {
        if (type == 2|| type == 4)
        {
            ModuleManager.Show(ModuleEnum.UI_FUBEN, null, true, false, true);
        }
        else if (type == 3||type==5)
        {
            if (AppOpenManager.Contains(27))
            {
                FubenPanelData data=new FubenPanelData();
                data.type = FubenEnum.JING_YING;
                ModuleManager.Show(ModuleEnum.UI_FUBEN, data, true, false, true);
            }
            else
            { 
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(27), 1.5f);
            }
        }
        else if (type == 6)
        {
            if (AppOpenManager.Contains(22))
            {
                ModuleManager.Show(ModuleEnum.UI_HERO_FUBEN, null, true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(22), 1.5f);
            }
        }
        else if (type == 7 || type == 8)
        {
            if (AppOpenManager.Contains(32))
            {
                ModuleManager.Show(ModuleEnum.UI_YOULINGSHANZHUANG, null, true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(32), 1.5f);
            }
        }
        else if (type == 9 || type == 10)
        {
            if (AppOpenManager.Contains(17))
            {
                SceneManager.Instance.Load(40000, SceneEnum.RECRUIT);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(17), 1.5f);
            }
        }
        else if (type == 11 || type == 12)
        {
            if (AppOpenManager.Contains(31))
            {
                ModuleManager.Show(ModuleEnum.UI_Qualifying, null, true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(31), 1.5f);
            }
        }
        else if (type == 13)
        {
            if (AppOpenManager.Contains(28))
            {
                ModuleManager.Show(ModuleEnum.UI_PIPEI_FIRST, null, true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(28), 1.5f);
            }
        }
        else if (type == 14)
        {
            if (AppOpenManager.Contains(24))
            {
                // GuildID 0 opens the guild list. Any other value opens the guild info panel with
                // argument 3.
                if (Global.ActorInfo.GuildID == 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null, true, false, true);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_INFO, 3, true, false, true);
                }
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(24), 1.5f);
            }
        }
        else if (type == 15)
        {
            if (AppOpenManager.Contains(37))
            {
                ModuleManager.Show(ModuleEnum.UI_TASK, TaskManager.TASK_TYPE.TASK_CAMP, true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(37), 1.5f);
            }
        }
        else if (type == 16)
        {
            if (AppOpenManager.Contains(30))
            {
                ModuleManager.Show(ModuleEnum.UI_TASK, TaskManager.TASK_TYPE.TASK_REWARD, true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(30), 1.5f);
            }
        }
        else if (type == 25)
        {
            if (AppOpenManager.Contains(42))
            {
                // Starts seeking the NPC, then hides every open module.
                NpcManager.Instance.SeekNpc(305001, false);
                ModuleManager.HideAll();
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(42), 1.5f);
            }
        }
        else if (type == 17)
        {
            ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(Global.ActorHeroID, HeroPanelTag.SHENG_JI), true, false, true);
        }
        else if (type == 22)
        {
            if (AppOpenManager.Contains(20))
            {
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(Global.ActorHeroID, HeroPanelTag.SHENG_XING), true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(20), 1.5f);
            }
        }
        else if (type == 23)
        {
            if (AppOpenManager.Contains(19))
            {
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(Global.ActorHeroID, HeroPanelTag.SHENG_JIE), true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(19), 1.5f);
            }
        }
        else if (type == 24)
        {
            if (AppOpenManager.Contains(33))
            {
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(Global.ActorHeroID, HeroPanelTag.XIU_LIAN), true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(33), 1.5f);
            }
        }
        else if (type == 18)
        {
            if (AppOpenManager.Contains(14))
            {
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0,EquipNewPanel.EquipPanelFlag.QIANG_HUA), true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(14), 1.5f);
            }
        }
        else if (type == 19)
        {
            if (AppOpenManager.Contains(15))
            {
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0,EquipNewPanel.EquipPanelFlag.SHENG_JIE), true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(15), 1.5f);
            }
        }
        else if (type == 20)
        {
            if (AppOpenManager.Contains(49))
            {
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.REFINING), true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(49), 1.5f);
            }
        }
        else if (type == 21)
        {
            if (AppOpenManager.Contains(50))
            {
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(0, EquipNewPanel.EquipPanelFlag.PURIFICATION), true, false, true);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(50), 1.5f);
            }
        }
        else if (type == 26)
        {
            ModuleManager.Show(ModuleEnum.UI_ITEM_BAG, null, true, false, true);
        }
        else if (type == 27)
        {
            ModuleManager.Show(ModuleEnum.UI_CampPanel, null, true, false, true);
        }
    }

    /// <summary>
    /// Rows are reused, so the setter first hides both buttons and clears goBtn's grey. NO then
    /// shows the go button, GET shows the claim button, and GETTED shows a greyed go button with
    /// its collider off. A status outside 0 to 2 leaves both buttons hidden and the label empty.
    /// </summary>
    public stSevenContent SevenActiveModel 
    {
        get { return this.sevenActiveModel; }
        set
        {
            this.sevenActiveModel = value;
            if (this.goBtn != null) this.goBtn.SetActive(false);
            this.getBtn.SetActive(false);
            if (this.goBtn != null) NguiUtil.SetGreyAndBoxCollider(this.goBtn, false);
            string state =string.Empty;
            if (value.status == SevenDaysRewardState.NO)
            {
                state = LanguageXml.GetLanguage("前往");
                if (this.goBtn != null) this.goBtn.SetActive(true);
            }
            else if (value.status == SevenDaysRewardState.GET)
            {
                state = LanguageXml.GetLanguage("领取");
                this.getBtn.SetActive(true);
            }
            else if (value.status == SevenDaysRewardState.GETTED)
            {
                state = LanguageXml.GetLanguage("已领取");
                if (this.goBtn != null)
                {
                    this.goBtn.SetActive(true);
                    NguiUtil.SetGreyAndBoxCollider(this.goBtn, true);
                }
            }
            this.stateTxt.text = state;
            // Looks up the config entry by day, type and act_index to get the description, target
            // and reward items.
            SevenDaysActiveModel sevenDaysActiveModel = SingletonInstance<SevenDaysActiveXml>.Instance.GetSevenDaysActiveModel(value.day, value.type, value.act_index);
            // For types 4, 5, 6, 8 and 12 the shown target is fixed at 1, so progress reads
            // "(0/1)". Other types use targetValue, so value 3 with target 10 reads "(3/10)".
            int targetValue = 1;
            if (sevenDaysActiveModel.type != 4
                && sevenDaysActiveModel.type != 5
                && sevenDaysActiveModel.type != 12
                && sevenDaysActiveModel.type != 6
                && sevenDaysActiveModel.type != 8)
            {
                targetValue = sevenDaysActiveModel.targetValue;
            }
            // NGUI colour tags: the description is drawn in [FFDC28] and the progress in [FFFFFF].
            this.nameTxt.text = "[FFDC28]" + sevenDaysActiveModel.desc + "[-][FFFFFF](" + value.value + "/" + targetValue + ")[-]";
            this.UpdateItemList(sevenDaysActiveModel.itemList2);
        }
    }

    /// <summary>
    /// Fills slots in order and hides the rest. With two items, slots 0 and 1 are shown and slot 2
    /// is hidden, and items beyond itemCount are ignored. Reposition then lays out the visible
    /// children.
    /// </summary>
    protected void UpdateItemList(List<ItemInfo> itemList)
    {
        int count = itemList.Count;
        ItemGrid itemGrid;
        for (int i = 0; i < this.itemCount; i++)
        {
            itemGrid = this.itemGridList[i].GetComponent<ItemGrid>();
            if (i < count)
            {
                itemGrid.gameObject.SetActive(true);
                itemGrid.Info = itemList[i];
            }
            else
            {
                itemGrid.gameObject.SetActive(false);
            }
        }
        this.itemGrid.Reposition();
    }

    /// <summary>
    /// Opens the tip for the item held by the clicked slot.
    /// </summary>
    private void ShowItemInfo(GameObject go)
    {
        ItemTips.Show(go.GetComponent<ItemGrid>().Info.ID, null);
    }
}
