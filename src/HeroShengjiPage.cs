/*
 * Runs the hero attribute and experience page. It shows ten attribute values for the inherited
 * currentInfo and pops a shared tip with either a static description or a breakdown sent by the
 * server. It also feeds experience items from four bag slots. OnAwake builds the slots and wires
 * the handlers once, while OnShow and OnHide add and remove the per-frame Update and the item,
 * socket and proto listeners in matching pairs. Tapping or holding a slot drives a press state
 * (foodPress, foodStart, foodTimer, currentFoodGrid) shared by OnFoodPress, Update, UseFood and
 * ResetFood.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// OnAwake has to run before the other members, because it fills every Transform and list field
/// they use.
/// </summary>
public class HeroShengjiPage : BaseHeroPage
{
    //攻击类型
    private List<uint> attrTypeList;

    public HeroShengjiPage()
    {
        // Maps attribute slot N, taken from the node name attribute_N, to the attr_type sent in
        // the detail request at index N - 1. For example, attribute_3 reads attrTypeList[2], which
        // is 3, and attribute_1 reads 5. The order must follow the attribute nodes, and ten
        // entries are needed because the index can reach 9.
        attrTypeList = new List<uint> { 5, 1,
                                        3, 2,
                                        4, 8,
                                        9, 6,
                                        7, 10 };
    }


    /// <summary>
    /// Item IDs of the experience items, where entry i - 1 belongs to node food_i. RefreshFood
    /// walks this array with the same index into foodGridList and noItemTipList, so its length must
    /// match the four slots OnAwake builds.
    /// </summary>
    private static int[] FOOD_LIST = new int[] { 110001, 110002, 110003, 110004 };

    //属性提示
    private Transform propTipTf;
    /// <summary>
    /// Label inside the shared tip. ShowPropDes and OnRetHeroAttrDetail both write to it, so the
    /// one that ran last owns the text.
    /// </summary>
    private UILabel propTxt;

    /// <summary>
    /// One ItemGrid per food slot, in FOOD_LIST order. RefreshFood replaces each grid's Info
    /// instead of creating new grids.
    /// </summary>
    private List<ItemGrid> foodGridList;
    /// <summary>
    /// True from a slot press until the release or until ResetFood runs. Update only counts time
    /// while it is set.
    /// </summary>
    private bool foodPress;
    /// <summary>
    /// Turns true after the first automatic feed of a hold, which switches Update from the 0.5
    /// threshold to the 0.2 repeat threshold.
    /// </summary>
    private bool foodStart;
    /// <summary>
    /// Time since the press or since the last automatic feed. It is zeroed on each feed.
    /// </summary>
    private float foodTimer;
    /// <summary>
    /// Slot that started the current sequence. It is null after ResetFood, and then UseFood does
    /// nothing.
    /// </summary>
    private ItemGrid currentFoodGrid;
    /// <summary>
    /// noItemTip objects in the same order as foodGridList. Each one is shown when its item's bag
    /// count is 0 or less.
    /// </summary>
    private List<GameObject> noItemTipList;
    /// <summary>
    /// Attached only to the first slot. UpdateGuideInfo marks it as clicked while a function guide
    /// runs.
    /// </summary>
    private GuideInfo guideInfo;

    /// <summary>
    /// Slot number (1 to 10) of the last DetailBtn clicked. OnRetHeroAttrDetail reads it to choose
    /// its labels, because the response is not matched to a slot here. It starts at 0, which falls
    /// in the under-6 branch.
    /// </summary>
    private int attrDetailIndex;



    public override void OnAwake()
    {
        propTipTf = transform.Find("propTip");
        propTxt = propTipTf.Find("propTxt").gameObject.GetComponent<UILabel>();
        // Hidden at first. ShowPropDes and ShowAttrDetailDes show it on demand.
        propTipTf.gameObject.SetActive(false);


        foodGridList = new List<ItemGrid>();
        noItemTipList = new List<GameObject>();
        GameObject obj;
        // Builds one grid per food_i node, scales it to 0.9 and offsets it inside the node. Its
        // onPress goes to OnFoodPress, which reads the ItemGrid back from the pressed object.
        for (int i = 1; i <= 4; i++)
        {
            // Carries only the ID for now, because RefreshFood fills in the counts.
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = FOOD_LIST[i - 1];
            ItemGrid grid = ItemGrid.GetItemGrid();
            grid.Info = itemInfo;
            grid.Select = false;
            grid.transform.parent = transform.Find("normalHero/foodGrid/food_" + i);
            grid.transform.localScale = Vector3.one * 0.9f;
            grid.transform.localPosition = new Vector3(-76.5f, 76.5f);
            foodGridList.Add(grid);
            UIEventListener.Get(grid.gameObject).onPress = OnFoodPress;
            NguiUtil.BringToTop(gameObject, grid.gameObject);

            if (i == 1)
            {
                guideInfo = grid.gameObject.AddComponent<GuideInfo>();
                guideInfo.id = 21001;
                guideInfo.transform = grid.gameObject.transform;
            }

            // Stays hidden until RefreshFood finds that slot's count at 0 or below.
            obj = transform.Find("normalHero/foodGrid/food_" + i + "/noItemTip").gameObject;
            obj.SetActive(false);
            noItemTipList.Add(obj);
        }

        // Each attribute row gets two handlers. Holding the row shows a static description, and
        // clicking its DetailBtn requests a breakdown from the server.
        for (int i = 1; i <= 10; i++)
        {
            obj = transform.Find("attributeGrid/attribute_" + i).gameObject;
            UIEventListener.Get(obj).onPress = ShowPropDes;
            GameObject temp = transform.Find("attributeGrid/attribute_" + i + "/DetailBtn").gameObject;
            UIEventListener.Get(temp).onClick = ShowAttrDetailDes;
        }

        transform.Find("introLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("侠客属性");
        transform.Find("normalHero/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击或长按经验物品可增加经验"); 

        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_1/Label").text = (LanguageXml.GetLanguage("生命"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_2/Label").text = (LanguageXml.GetLanguage("外攻"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_3/Label").text = (LanguageXml.GetLanguage("外防"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_4/Label").text = (LanguageXml.GetLanguage("内攻"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_5/Label").text = (LanguageXml.GetLanguage("内防"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_6/Label").text = (LanguageXml.GetLanguage("暴击"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_7/Label").text = (LanguageXml.GetLanguage("暴伤"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_8/Label").text = (LanguageXml.GetLanguage("速度"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_9/Label").text = (LanguageXml.GetLanguage("追击"));
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_10/Label").text = (LanguageXml.GetLanguage("控制"));

        // Only the first two buttons are gated in OnShow; the dungeon button is always active.
        UIEventListener.Get(transform.Find("actorHero/buttonGrid/richangSprite").gameObject).onClick = OnRichangClick;
        UIEventListener.Get(transform.Find("actorHero/buttonGrid/xuanshangSprite").gameObject).onClick = OnXuanshangClick;
        UIEventListener.Get(transform.Find("actorHero/buttonGrid/fubenSprite").gameObject).onClick = OnFubenClick;

    }

    public override void OnShow()
    {
        base.OnShow();
        // Hidden until RefreshHero, called from SetInfo or command 5010, chooses between actorHero
        // and normalHero.
        transform.Find("normalHero").gameObject.SetActive(false);

        // The daily and bounty buttons are enabled and un-greyed only when AppOpenManager.Contains
        // returns true for 25 and 27. Both the UIButton and the BoxCollider are switched, so a
        // disabled button gets no clicks.
        CommonUtil.GetComponent<UIButton>(transform.Find("actorHero/buttonGrid/richangSprite"), string.Empty).enabled = AppOpenManager.Contains(25);
        CommonUtil.GetComponent<BoxCollider>(transform.Find("actorHero/buttonGrid/richangSprite"), string.Empty).enabled = AppOpenManager.Contains(25);
        NguiUtil.SetGrey(transform.Find("actorHero/buttonGrid/richangSprite").gameObject, !AppOpenManager.Contains(25));
        CommonUtil.GetComponent<UIButton>(transform.Find("actorHero/buttonGrid/xuanshangSprite"), string.Empty).enabled = AppOpenManager.Contains(27);
        CommonUtil.GetComponent<BoxCollider>(transform.Find("actorHero/buttonGrid/xuanshangSprite"), string.Empty).enabled = AppOpenManager.Contains(27);
        NguiUtil.SetGrey(transform.Find("actorHero/buttonGrid/xuanshangSprite").gameObject, !AppOpenManager.Contains(27));
        //侠客上把的更新
        Main.RunInUpdate(Update);
        // Every registration here is paired with a removal in OnHide, so handlers stop firing once
        // the page is hidden.
        ItemManager.AddEventListener("ItemUpdate", OnBagUpdate);
        ItemManager.AddEventListener("ItemChange", OnItemChange);
        SocketManager.AddCmdListener(5006u, OnCmd_5006);
        SocketManager.AddCmdListener(5010u, OnCmd_5010);
        ProtoManager.AddMsgListener<stRetHerroAttrDetail>(OnRetHeroAttrDetail);
        // Called after the listeners are added, so any ItemUpdate or ItemChange event it raises
        // reaches this page.
        ItemManager.UpdateList(ItemEnum.BAG);
    }

    public override void OnHide()
    {
        base.OnHide();
        Main.CancelRunInUpdate(Update);
        ProtoManager.RemoveMsgListener<stRetHerroAttrDetail>(OnRetHeroAttrDetail);
        ItemManager.RemoveEventListener("ItemUpdate", OnBagUpdate);
        ItemManager.RemoveEventListener("ItemChange", OnItemChange);
        SocketManager.RemoveCmdListener(5006u, OnCmd_5006);
        SocketManager.RemoveCmdListener(5010u, OnCmd_5010);
    }


    /// <summary>
    /// Redraws the attributes and food slots for the given hero and closes any open tip, so a tip
    /// from the previous hero does not stay on screen.
    /// </summary>
    public override void SetInfo(HeroInfo info)
    {
        base.SetInfo(info);
        RefreshHero();
        RefreshFood();
        HidePropTipTf(null);
    }

    /// <summary>
    /// Writes value to value_4 from the response into the tip. For attrDetailIndex below 6, the
    /// third value is labelled with the gem key, and from 6 upward it uses a different key.
    /// </summary>
    private void OnRetHeroAttrDetail(BaseEvent be)
    {
        stRetHerroAttrDetail ret = (be as ProtoEvent).GetData<stRetHerroAttrDetail>();
        if (attrDetailIndex < 6)
        {
            propTxt.text = LanguageXml.GetLanguage("基础") + "+" + ret.value + " " + LanguageXml.GetLanguage("装备") + "+" + ret.value_1 +
                "\n" + LanguageXml.GetLanguage("宝石") + "+" + ret.value_2 + " " + LanguageXml.GetLanguage("门派") + "+" + ret.value_3 +
                "\n " + LanguageXml.GetLanguage("侠客收集") + "+" + ret.value_4;
        }
        else
        {
            propTxt.text = LanguageXml.GetLanguage("基础") + "+" + ret.value + " " + LanguageXml.GetLanguage("装备") + "+" + ret.value_1 +
                "\n" + LanguageXml.GetLanguage("绝杀") + "+" + ret.value_2 + " " + LanguageXml.GetLanguage("门派") + "+" + ret.value_3 +
                "\n " + LanguageXml.GetLanguage("侠客收集") + "+" + ret.value_4;
        }

    }

    private void ShowAttrDetailDes(GameObject go)
    {
        // go is the DetailBtn, so the slot comes from its parent's name. Substring(10) drops the
        // ten characters of "attribute_", which turns "attribute_7" into 7.
        attrDetailIndex = int.Parse(go.transform.parent.gameObject.name.Substring(10));
        // Slots 6 and above place the tip 40 to the right of the row instead of 110 to the left,
        // in both cases 475 up.
        propTipTf.localPosition = go.transform.parent.localPosition + new Vector3(attrDetailIndex >= 6 ? 40 : -110, 475);
        // The tip opens before the reply arrives and shows whatever propTxt holds; HidePropTipTf
        // clears that text when the tip is closed through it.
        propTipTf.gameObject.SetActive(true);
        NguiUtil.BringToTop(gameObject, propTipTf.gameObject);

        stReqHeroAttrDetail req = new stReqHeroAttrDetail();
        req.attr_type = attrTypeList[attrDetailIndex - 1];
        req.heroid = currentInfo.ID;
        ProtoManager.Send(req);
        // Clicking the tip itself closes it.
        UIEventListener.Get(propTipTf.gameObject).onClick = HidePropTipTf;
    }

    /// <summary>
    /// Accepts a null go so SetInfo can call it directly. Clearing the text keeps an old breakdown
    /// from showing while the next detail request is pending.
    /// </summary>
    private void HidePropTipTf(GameObject go)
    {
        if (propTipTf != null)
        {
            propTipTf.gameObject.SetActive(false);
            propTxt.text = string.Empty;

        }
    }

    /// <summary>
    /// Fires on both press and release of an attribute row. A press reads the slot from the row's
    /// own name with the same Substring(10) rule, shows GetPropDes text, and offsets the tip -90
    /// for slots 6 and above or -235 otherwise. A release only hides the tip.
    /// </summary>
    private void ShowPropDes(GameObject go, bool isPress)
    {
        if (isPress)
        {
            int index = int.Parse(go.name.Substring(10));
            propTxt.text = HeroAttribute.GetPropDes(index);
            propTipTf.localPosition = go.transform.localPosition + new Vector3(index >= 6 ? -90 : -235, 475);
            propTipTf.gameObject.SetActive(true);
            NguiUtil.BringToTop(gameObject, propTipTf.gameObject);
        }
        else
        {
            propTipTf.gameObject.SetActive(false);
        }
    }

    private void RefreshHero()
    {
        // Returns early when there is no transform or no hero yet, so SetInfo and command 5010 can
        // call it at any time.
        if (this.transform == null)
        {
            return;
        }
        if (currentInfo == null)
        {
            return;
        }
        // The player's own hero, whose ID equals Global.ActorHeroInfo.ID, gets actorHero with the
        // task buttons. Any other hero gets normalHero with the food slots.
        transform.Find("actorHero").gameObject.SetActive(currentInfo.ID == Global.ActorHeroInfo.ID);
        transform.Find("normalHero").gameObject.SetActive(!(currentInfo.ID == Global.ActorHeroInfo.ID));
        string addPercent = string.Empty;
        // When ProcessType is 8 and addPercent is positive, a green NGUI colour suffix is added to
        // the first five values only. With addPercent 20, a value of 1500 shows as
        // 1500[00FF00]+20%[-].
        if (SceneManager.Instance.ProcessType == 8 && SingletonInstance<WorldBossManager>.Instance.addPercent > 0)
        {
            addPercent = "[00FF00]+" + SingletonInstance<WorldBossManager>.Instance.addPercent + "%[-]";
        }
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_1/valueLabel").text = currentInfo.BloodOf + addPercent;
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_2/valueLabel").text = currentInfo.AtkOf + addPercent;
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_3/valueLabel").text = currentInfo.DefOf + addPercent;
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_4/valueLabel").text = currentInfo.MagicAtkOf + addPercent;
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_5/valueLabel").text = currentInfo.MagicDefOf + addPercent;
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_6/valueLabel").text = currentInfo.CriticalOf.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_7/valueLabel").text = currentInfo.CriticalAddOf.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_8/valueLabel").text = currentInfo.SpeedOf.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_9/valueLabel").text = currentInfo.PursueOf.ToString();
        CommonUtil.GetComponent<UILabel>(transform, "attributeGrid/attribute_10/valueLabel").text = currentInfo.ControlOf.ToString();
    }

    private void RefreshFood()
    {
        if (transform == null)
        {
            return;
        }
        // Rebuilds each slot's ItemInfo with the current bag count. A count of 0 or less greys the
        // grid and shows its noItemTip, and a positive count reverses both.
        for (int i = 1; i <= FOOD_LIST.Length; i++)
        {
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = FOOD_LIST[i - 1];
            itemInfo.Count = ItemManager.GetItemCnt(FOOD_LIST[i - 1]);
            ItemGrid grid = foodGridList[i - 1];
            grid.Info = itemInfo;
            bool isTipShow = itemInfo.Count <= 0 ? true : false;
            NguiUtil.SetGrey(grid.gameObject, isTipShow);
            GameObject obj = noItemTipList[i - 1];
            obj.SetActive(isTipShow);
            NguiUtil.BringToTop(gameObject, obj);
        }
    }

    private void OnBagUpdate(BaseEvent e)
    {
        ItemEvent ie = e as ItemEvent;
        // Only events whose ItemType is 0 are handled. The first such event unregisters this
        // handler, so it refreshes once per showing, and later changes arrive through
        // OnItemChange.
        if ((int)ie.ItemType != 0) return;
        ItemManager.RemoveEventListener("ItemUpdate", OnBagUpdate);
        RefreshFood();
    }

    private void OnItemChange(BaseEvent e)
    {
        RefreshFood();
    }

    private void OnCmd_5006(BaseEvent e)
    {
        // Command 5006 ends any tap or hold sequence.
        ResetFood();
    }

    private void OnCmd_5010(BaseEvent e)
    {
        // Command 5010 redraws the attribute values.
        RefreshHero();
    }

    private void OnFoodPress(GameObject obj, bool pressed)
    {
        currentFoodGrid = obj.GetComponent<ItemGrid>();
        // With none of the item in the bag, the store purchase module opens if it is not already
        // showing, and the press state is left as it was.
        if (ItemManager.GetItemCnt(currentFoodGrid.Info.ID) == 0)
        {
            if (!ModuleManager.CheckModuleIsShow(ModuleEnum.UI_Store_Buy))
            {
                ModuleManager.Show(ModuleEnum.UI_Store_Buy, SingletonInstance<ConfigManager>.Instance.getStoreItemInfoById(currentFoodGrid.Info.ID), false, false, true);
            }
        }
        else
        {
            // A release while foodPress is set feeds once more and ends the sequence. For a tap
            // released within 0.5 of holding, this is the only feed. For a hold of about 1, Update
            // feeds at about 0.5, 0.7 and 0.9, and this release adds one more.
            if (!pressed && foodPress)
            {
                this.UseFood();
                this.ResetFood();
            }
            else
            {
                // A press starts the sequence and a stray release clears it. Both restart the
                // timer from 0 with foodStart off.
                UpdateGuideInfo(obj);
                foodPress = pressed;
                foodStart = false;
                foodTimer = 0;
            }
        }

    }

    /// <summary>
    /// During a running function guide, sets isClick on the pressed slot's GuideInfo. Only the
    /// first slot has one, so presses on the other slots change nothing.
    /// </summary>
    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo info = obj.GetComponent<GuideInfo>();
            if (info != null)
            {
                info.isClick = true;
            }
        }
    }

    //日常任务
    private void OnRichangClick(GameObject obj)
    {
        // processType 4 blocks the button before the toolbar mode is checked. Outside NORMAL mode,
        // a message is shown instead of opening the page.
        if (SceneManager.Instance.MapConf.processType == 4)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战争进行中..."), 1.5f);
            return;
        }
        if (Toolbar.Instance.CurrentMode == Toolbar.ToolBarMode.NORMAL)
        {
            // The flag is set before OpenTaskPage is called.
            TaskPanel.backToHeroPanel = true;
            TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_DIALY);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前场景,此功能不可用"), 1.5f);
        }
    }

    //悬赏任务
    private void OnXuanshangClick(GameObject obj)
    {
        // Same checks and order as OnRichangClick.
        if (SceneManager.Instance.MapConf.processType == 4)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战争进行中..."), 1.5f);
            return;
        }
        if (Toolbar.Instance.CurrentMode == Toolbar.ToolBarMode.NORMAL)
        {
            TaskPanel.backToHeroPanel = true;
            TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_REWARD);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前场景,此功能不可用"), 1.5f);
        }
    }

    //副本
    private void OnFubenClick(GameObject obj)
    {

        if (SceneManager.Instance.MapConf.processType == 4)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战争进行中..."), 1.5f);
            return;
        }
        if (Toolbar.Instance.CurrentMode == Toolbar.ToolBarMode.NORMAL)
        {
            // Unlike the task buttons, this opens the dungeon module directly and sets no return
            // flag.
            ModuleManager.Show(ModuleEnum.UI_FUBEN, null, true, false, true);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前场景,此功能不可用"), 1.5f);
        }
    }

    /// <summary>
    /// Runs every frame while the page is shown. During a hold, the first feed needs foodTimer
    /// above 0.5 and sets foodStart, and each later feed needs above 0.2. Every feed zeroes the
    /// timer, so each interval counts from the last feed.
    /// </summary>
    private void Update()
    {
        if (foodPress)
        {
            foodTimer += Time.deltaTime;
            if (foodStart)
            {
                if (foodTimer > 0.2)
                {
                    foodTimer = 0;
                    this.UseFood();
                }
            }
            else if (foodTimer > 0.5)
            {
                foodStart = true;
                foodTimer = 0;
                this.UseFood();
            }
        }
    }

    /// <summary>
    /// Checks that feeding is allowed, then sends command 5007 with the hero ID and the bag item's
    /// ServerID. Each refusal calls ResetFood, which also stops a running hold.
    /// </summary>
    private void UseFood()
    {
        if (currentFoodGrid != null && currentInfo != null)
        {
            //跟随侠客
            if (currentInfo.ID == Global.ActorHeroInfo.ID)
            {
                // The player's own hero is not fed from this page; the sequence just ends.
                this.ResetFood();
                return;
            }
            // Checked again on every feed, because a hold can use up the stack partway through.
            if (ItemManager.GetItemCnt(currentFoodGrid.Info.ID) <= 0)
            {
                if (currentFoodGrid != null)
                {
                    PopGetItem.ShowSimplePop(SingletonInstance<ConfigManager>.Instance.itemConfMap[currentFoodGrid.Info.ID].Name + LanguageXml.GetLanguage("数量不够！"), 1.5f);
                }
                this.ResetFood();
                return;
            }
            // There are three caps: a hero above the player's level, a hero at the player's level
            // within 1 exp of Exp, and a hero at level 100 or higher within 1 of Exp. For example,
            // level 30 with the player at 30, Exp 1000 and ExpCurrent 999 is refused, since 999 >=
            // 999.
            if (currentInfo.Level > Global.ActorHeroInfo.Level)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级达到上限！"), 1.5f);
                this.ResetFood();
                return;
            }
            if (currentInfo.Level == Global.ActorHeroInfo.Level && currentInfo.ExpCurrent >= currentInfo.Exp - 1)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级达到上限！"), 1.5f);
                this.ResetFood();
                return;
            }
            if (currentInfo.Level >= 100 && currentInfo.ExpCurrent >= currentInfo.Exp - 1)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("等级达到上限！"), 1.5f);
                this.ResetFood();
                return;
            }
            // Only the request is sent. This page redraws counts and values only on later events
            // such as ItemChange and command 5010.
            SocketManager.Send(5007u, new object[] { currentInfo.ID, ItemManager.GetItemInfo(currentFoodGrid.Info.ID).ServerID });

        }
    }


    /// <summary>
    /// Clears all press state. Afterwards Update does nothing, and a release lands in OnFoodPress's
    /// non-feeding branch, because foodPress is false.
    /// </summary>
    private void ResetFood()
    {
        foodPress = false;
        foodStart = false;
        foodTimer = 0;
        currentFoodGrid = null;
    }


}
