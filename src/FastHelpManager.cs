/*
 * Shows small shortcut and tip popups on the scene UI layer at the toolbar's pop position.
 * addTipOnScreen queues tip data in helpTipsDict, one entry per type, and schedules updataAppOpen.
 * Once no app-open screen is pending, updataAppOpen passes every queued tip to
 * showTipsOnScreenIntimate, which filters by level, feature unlock and loading state. A tip that
 * passes becomes an asynchronously created HelpItem, tracked in helpItemMap and given a lower
 * panel depth than earlier items. Closing an item frees its type for later tips; item-use,
 * become-stronger and update-notice popups are created separately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FastHelpManager
{
    /// <summary>
    /// Item ID that showUserItemHere pops up when it gets neither an ItemInfo nor an explicit
    /// itemID.
    /// </summary>
    private const int defaultEquipID = 300000;

    /// <summary>
    /// Members are compared with FastHelpData.type as integers: FREE_GET_HERO is 0 and each later
    /// member counts up by one, so RESOURCE_BACK is 16.
    /// </summary>
    public enum ShortcutType
    {
        /// <summary>
        /// 免费抽将
        /// </summary>
        FREE_GET_HERO = 0,

        /// <summary>
        /// 可升级装备
        /// </summary>
        STRENGTHEN,

        /// <summary>
        /// 可进阶装备
        /// </summary>
        ADVANCE,
        /// <summary>
        /// 英雄可进阶
        /// </summary>
        HERO_ADVANCE,
        /// <summary>
        /// 英雄可修炼
        /// </summary>
        HERO_PRACTICE,
        /// <summary>
        /// 英雄可升星
        /// </summary>
        HERO_UP_STAR,
        /// <summary>
        /// 章节可领取	
        /// </summary>
        CHAPTER_AWARD,
        /// <summary>
        /// 宝石镶嵌
        /// </summary>
        JEWEL_INSET,
        /// <summary>
        /// 招募英雄
        /// </summary>
        RECRUIT_HERO,
        /// <summary>
        /// 天赋研习
        /// </summary>
        GENIUS_STUDY,
        /// <summary>
        /// 英雄升级
        /// </summary>
        HERO_UP_LV,
        /// <summary>
        /// 押镖
        /// </summary>
        YA_BIAO,
        /// <summary>
        /// 阵营战
        /// </summary>
        ZHEN_YING_ZHAN,
        /// <summary>
        /// 狩灵战
        /// </summary>
        SHOU_LING_ZHAN,
        /// <summary>
        /// 小助手活动游戏
        /// </summary>
        HELPER_ACTIVITY_FETCHPOWER,
        /// <summary>
        /// 英雄碎片
        /// </summary>
        HEOR_FRAG,
        /// <summary>
        /// 回归奖励		
        /// </summary>
        RESOURCE_BACK,
        /// <summary>
        /// 摇钱树
        /// </summary>
        MONEY_TREE,
        /// <summary>
        /// 营地镖饮水
        /// </summary>	
        CAMP_DRINK,
        /// <summary>
        /// 爬塔
        /// </summary>
        ACT_TEAM,
        /// <summary>
        /// 公会副本
        /// </summary>
        GB_BATTLE,
        /// <summary>
        /// 新闻资讯
        /// </summary>
        NEW_NOTIFY,
        /// <summary>
        /// 回归有礼
        /// </summary>
        HELP_BETTER_BOOK,
        /// <summary>
        /// 全服比拼
        /// </summary>
        HELP_MATCH,
        /// <summary>
        /// 世界BOSS
        /// </summary>
        HELP_WorldBoss,
        /// <summary>
        /// 东营入侵
        /// </summary>
        DONG_YING_RU_QIN,
        /// <summary>
        ///精英宝藏
        /// </summary>
        JING_YING_BOX
    }



    /// <summary>
    /// boxType为5,4时的数值
    /// </summary>
    public Dictionary<int, FastHelpData> helpTipsDict = new Dictionary<int, FastHelpData>();

    /// <summary>
    /// boxType为3时的数值
    /// </summary>
    private Dictionary<int, HelpItem> helpItemMap = new Dictionary<int, HelpItem>();

    private static FastHelpManager instance;

    public static FastHelpManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FastHelpManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// 是否显示快捷物品 
    /// </summary>
    private bool isShow = true;
    /// <summary>
    /// Depth floor for new HelpItem panels; getMinDepth only lowers it, and showUserItemHere resets
    /// it to ModuleManager.BottomDepth.
    /// </summary>
    private int minDepth = ModuleManager.BottomDepth;

    /// <summary>
    /// Drops queued tips and the references to HelpItem objects without hiding or destroying them;
    /// showUseList and minDepth keep their values.
    /// </summary>
    public void clear()
    {
        helpTipsDict.Clear();
        helpItemMap.Clear();
        isShow = true;
    }

    /// <summary>
    /// Compared against an item's stack count, not a level.
    /// </summary>
    private const int MIN_SHOW_LVL = 10;

    /// <summary>
    /// IDs of items already popped up, so a repeated ID is skipped; clear() does not empty it.
    /// </summary>
    public List<int> showUseList = new List<int>();
    /// <summary>
    /// Does nothing outside the city scene. With no ItemInfo it always pops itemID, or
    /// defaultEquipID when itemID is -1, with no duplicate check. With an ItemInfo, a new ID pops
    /// up, but a drop-category item needs a Count of at least 10. A stack of 9 is neither shown nor
    /// recorded, so a later call at 10 shows it.
    /// </summary>
    public void showUserItemHere(ItemInfo ii = null, int itemID = -1)
    {
        if ( SceneManager.Instance.SceneType != SceneEnum.CITY)
        {
            return;
        }

        if (null != SceneManager.Instance.Scene)
        {
            if (ii==null)
            {
                ShortCutItem.GetShortCutItem(SceneManager.Instance.Scene.UILayer.transform, Toolbar.Instance.getPopPos().transform.position, ModuleManager.BottomDepth, itemID == -1 ? defaultEquipID : itemID, 0, null);
            }
            else
            {
                if (!showUseList.Contains(ii.ID))
                {
                    if (ii.Conf.Type == (int)BagCategory.DROP)
                    {
                        if (ii.Count >= MIN_SHOW_LVL)
                        {
                            showUseList.Add(ii.ID);
                            ShortCutItem.GetShortCutItem(SceneManager.Instance.Scene.UILayer.transform, Toolbar.Instance.getPopPos().transform.position, ModuleManager.BottomDepth, 0, 0, ii);
                            minDepth = ModuleManager.BottomDepth;
                        }
                    }
                    else
                    {
                        showUseList.Add(ii.ID);
                        ShortCutItem.GetShortCutItem(SceneManager.Instance.Scene.UILayer.transform, Toolbar.Instance.getPopPos().transform.position, ModuleManager.BottomDepth, 0, 0, ii);
                        minDepth = ModuleManager.BottomDepth;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The prefab loads asynchronously, so it is set up inside the callback; each button destroys
    /// its parent, which is the loaded root because both are found as its direct children.
    /// </summary>
    public void showChangeStrong()
    {
        Main.Instance.StartLoad("ChangeStrongItem", (go, name) =>
        {
            go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            go.transform.position = Toolbar.Instance.getPopPos().transform.position;
            go.transform.GetComponent<UIPanel>().depth = ModuleManager.BottomDepth;
            go.transform.Find("btn33/tips").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
            go.transform.Find("name").GetComponent<UILabel>().text = LanguageXml.GetLanguage("我要变强");
            UIEventListener.Get(go.transform.Find("btn33").gameObject).onClick = onClickStrong;
            UIEventListener.Get(go.transform.Find("close").gameObject).onClick = onClickClose;
        });
    }


    public void showHotUpdateTips()
    {
        Main.Instance.StartLoad("ChangeStrongItem", (go, name) =>
        {
            // Reuses the become-stronger prefab, hiding its kuang child and relabelling it as an
            // update notice.
            go.transform.Find("kuang").gameObject.SetActive(false);
            go.transform.Find("btn33/tips").GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看");
            go.transform.Find("name").GetComponent<UILabel>().text = LanguageXml.GetLanguage("更新公告");
            go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            go.transform.position = Toolbar.Instance.getPopPos().transform.position;
            go.transform.GetComponent<UIPanel>().depth = ModuleManager.BottomDepth;
            UIEventListener.Get(go.transform.Find("btn33").gameObject).onClick = onHotUpdate;
            UIEventListener.Get(go.transform.Find("close").gameObject).onClick = onClickClose;

            // The icon arrives later, so the null check covers a popup that was closed and
            // destroyed first.
            TextureLoader.Load(AssetUtil.GetItemIconUrl(100006), (texture) =>
            {
                if (go != null)
                {
	                go.transform.Find("icon").GetComponent<UITexture>().mainTexture = texture;
                }
            });

        });
    }

    void onHotUpdate(GameObject go)
    {
				ModuleManager.Show(ModuleEnum.UI_SYSTEM_NEWS, null, false, false);
        GameObject.DestroyImmediate(go.transform.parent.gameObject);
    }

    void onClickStrong(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_StrongerPanel);
        GameObject.DestroyImmediate(go.transform.parent.gameObject);
    }

    void onClickClose(GameObject go)
    {
        GameObject.DestroyImmediate(go.transform.parent.gameObject);
    }

    /// <summary>
    /// Type 16, RESOURCE_BACK, replaces any queued entry. Every other type keeps its first queued
    /// entry until showTipsOnScreenIntimate removes it, and NEW_NOTIFY data is never queued.
    /// </summary>
    public void addTipOnScreen(FastHelpData data)
    {
        if (data.type == 16 && helpTipsDict.ContainsKey(data.type))
        {
            helpTipsDict.Remove(data.type);
        }

        if (data.type == (int)ShortcutType.NEW_NOTIFY)
        {
        }
        else if (!helpTipsDict.ContainsKey(data.type))
        {
            // updataAppOpen then runs on every update until it cancels itself.
            helpTipsDict.Add(data.type, data);
            //判断应该优先生成的物品
            Main.RunInUpdate(updataAppOpen);
        }
    }

    /// <summary>
    /// 显示系统公告
    /// </summary>
    public void ShowSystemNotify()
    {
        // Skips the guide map, missing actor info, levels below 10 and maps with processType 8.
        // Otherwise it opens the picture notice panel when system notice config 4 exists, or the
        // plain news panel when it does not.
        if (BattleAIManager.fubenID == Global.defaultGuideMap)
        {
            return;
        }
        if (Global.ActorInfo == null || Global.ActorInfo.Level < 10)
        {
            return;
        }
        if (SceneManager.Instance.MapConf.processType == 8)
        {
            return;
        }

        if (SingletonInstance<ConfigManager>.Instance.GetSysNotifyConf(4) == null)
        {
            ModuleManager.Show(ModuleEnum.UI_SYSTEM_NEWS, null, false, false);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_SYS_PICTURE_NOTIFY_PANEL, null, false, false);
        }
    }

    /// <summary>
    /// Removes the type from helpTipsDict even when no item is made, so a rejected tip is dropped,
    /// not retried. FREE_GET_HERO needs a level above 12, so at level 12 it is discarded. A type
    /// already shown in helpItemMap is skipped.
    /// </summary>
    public void showTipsOnScreenIntimate(FastHelpData data)
    {
        if (data.type == (int)ShortcutType.FREE_GET_HERO)
        {
            if (Global.ActorInfo != null && Global.ActorInfo.Level > 12 && !helpItemMap.ContainsKey(data.type))
            {
                addItemToScene(data);
            }
        }
        else if (!helpItemMap.ContainsKey(data.type))
        {
            addItemToScene(data);
        }
        helpTipsDict.Remove(data.type);
    }

    private void addItemToScene(FastHelpData data)
    {
        // A positive funOpen must already be open in AppOpenManager; zero or less needs no unlock.
        int funType = HelpTipsXml.helpTipsIConDict[data.type].funOpen;

        if (funType > 0)
        {
            if (AppOpenManager.Contains(HelpTipsXml.helpTipsIConDict[data.type].funOpen))
            {
                addItemNow(data);
            }
        }
        else
        {
            addItemNow(data);
        }
    }

    private void addItemNow(FastHelpData data)
    {
        // Tips that arrive while a scene loads, or while there is no UI layer, are discarded, not
        // deferred.
        if (SceneManager.Instance.IsStartLoading)
        {
            return;
        }
        if (SceneManager.Instance.Scene == null)
        {
            return;
        }
        if (SceneManager.Instance.Scene.UILayer == null)
        {
            return;
        }
        // These five types need a level above 10, so at exactly 10 they are still suppressed.
        if ((
            data.type == (int)ShortcutType.CHAPTER_AWARD ||
            data.type == (int)ShortcutType.HERO_ADVANCE ||
            data.type == (int)ShortcutType.HERO_UP_STAR ||	
            data.type == (int)ShortcutType.STRENGTHEN ||
            data.type == (int)ShortcutType.ADVANCE 
            ) && Global.ActorInfo.Level <= 10 )
        {
            return;
        }
        // Creation is asynchronous, so the type enters helpItemMap only when this callback runs;
        // AddHelpItem keeps the first item registered for each type.
        HelpItem.GetHelpGrid((HelpItem hi) =>
        {
            hi.CloseFun = OnHelpItemClose;
            hi.Data = data;
            hi.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            hi.transform.position = Toolbar.Instance.getPopPos().transform.position;
            // One below the floor, so each new item gets a lower panel depth than those already
            // placed.
            hi.transform.GetComponent<UIPanel>().depth = this.getMinDepth() - 1;
            AddHelpItem(data.type, hi);
        });
    }



    /// <summary>
    /// 获取最小的depth值
    /// </summary>
    /// <returns>最小的depth值</returns>
    private int getMinDepth()
    {
        // With no items, the floor is the smaller of minDepth and the bottom depth, with no
        // decrement. With items, each pass overwrites ret with the smaller of minDepth and that
        // item's depth, then one is subtracted. Example: minDepth 100 and one item at depth 99
        // give 98, and addItemNow then uses 97.
        int ret = this.minDepth;
        if (helpItemMap.Count > 0)
        {
            foreach (int key in helpItemMap.Keys)
            {
                ret = Mathf.Min(this.minDepth,
                    helpItemMap[key].transform.GetComponent<UIPanel>().depth);
            }
            ret -= 1;
        }
        else
        {
            ret = Mathf.Min(this.minDepth, ModuleManager.BottomDepth);
        }
        // Storing the result keeps the floor falling as items are added.
        this.minDepth = ret;
        return ret;
    }

    private void updataAppOpen()
    {
        // 判断是否有应用开启界面
        if (AppOpenManager.NewAppList.Count == 0 && ModuleManager.GetModuleByType(ModuleEnum.UI_APP_OPEN) == null)
        {
            // Tips are shown directly only in a loaded scene whose map has processType 0. Anywhere
            // else the fast-help panel is queued as a delayed module, and helpTipsDict keeps its
            // entries.
            if ((SceneManager.Instance.Scene != null) && (SceneManager.Instance.MapConf != null) && (SceneManager.Instance.MapConf.processType==0))
            {
                // Copied first because showTipsOnScreenIntimate removes entries from helpTipsDict,
                // and changing a Dictionary while enumerating it throws.
                List<KeyValuePair<int, FastHelpData>> list = new List<KeyValuePair<int, FastHelpData>>(helpTipsDict);

                for (int i = 0; i < list.Count; i++)
                {
                    showTipsOnScreenIntimate(list[i].Value);
                }
            }
            else
            {
                ModuleManager.AddDelayPanel(ModuleEnum.UI_Fast_help);
            }
            // Reached only once the app-open checks pass; until then the method repeats on each
            // update.
            Main.CancelRunInUpdate(updataAppOpen);
        }
    }

    private void AddHelpItem(int type, HelpItem hi)
    {
        // New items follow isShow and start hidden while the NPC log module is open.
        if (isShow && ModuleManager.GetModuleByType(ModuleEnum.UI_NPC_LOG) == null)
        {
            hi.Show();
        }
        else
        {
            hi.Hide();
        }

        if (!helpItemMap.ContainsKey(type))
        {
            helpItemMap.Add(type, hi);
        }
    }
    /// <summary>
    /// Set as each item's CloseFun, so a closed item frees its type.
    /// </summary>
    private void OnHelpItemClose(int type)
    {
        if (helpItemMap.ContainsKey(type))
        {
            helpItemMap.Remove(type);
        }
    }

    #region 开启关闭快捷按钮

    /// <summary>
    /// The flag also decides whether later items start visible.
    /// </summary>
    public void ShowHelpItem()
    {
        isShow = true;
        foreach (KeyValuePair<int, HelpItem> item in helpItemMap)
        {
            item.Value.Show();
        }
    }

    public void HideHelpItem()
    {
        isShow = false;
        foreach (KeyValuePair<int, HelpItem> item in helpItemMap)
        {
            item.Value.Hide();
        }
    }


    #endregion


    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public Dictionary<int, FastHelpData> getDict()
    {
        return helpTipsDict;
    }

	/// <summary>
	/// Static, so its listeners are shared by every caller and outlast clear().
	/// </summary>
	private static EventDispatcher _eventDispatcher = new EventDispatcher();

    public static bool HasEventListener(string type)
    {
        return _eventDispatcher.HasEventListener(type);
    }

    public static void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    public static void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    public static void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }
}
