/*
 * Runs the world boss screen: it shows the boss's name, head icon, blood bar, countdown and damage
 * ranking, and lets the player buy coin and gold buffs. OnShow builds ten rank rows plus one row
 * for the local player, subscribes to five WorldBossManager events and then asks the server for
 * main info and buff counts; OnHide removes the same five listeners. Main-info events go through
 * UpdateView, which switches the layout by activity state; sync events refresh blood and ranking;
 * buff events store coinCount and goldCount, which the buy buttons later use to find the next
 * level. The rule and rank panels slide between positions captured once in OnAwake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// 世界BOSS主面板
/// </summary>
public class WorldBossMainPanel : AppModule
{
    /// <summary>
    /// 显示排名个数
    /// </summary>
    const int SHOW_MAX_COUNT = 10;

    /// <summary>
    /// 动画时间
    /// </summary>
    const float TWEEN_TIME = 0.3f;

    /// <summary>
    /// 伤害排名面板
    /// </summary>
    Transform hitInfoTf;

    /// <summary>
    /// 奖励规则面板
    /// </summary>
    Transform ruleInfoTf;

    /// <summary>
    /// boss头像面板
    /// </summary>
    Transform bossHeadTf;

    /// <summary>
    /// 时间面板
    /// </summary>
    Transform timeTf;

    /// <summary>
    /// 伤害排名隐藏按钮
    /// </summary>
    UIButton hitHideBtn;
    
    /// <summary>
    /// 规则面板隐藏按钮
    /// </summary>
    UIButton ruleHideBtn;

    /// <summary>
    /// 规则面板显示按钮
    /// </summary>
    UIButton ruleShowBtn;

    /// <summary>
    /// 离开按钮
    /// </summary>
    UIButton levelBtn;

    /// <summary>
    /// 铜钱购买BUFF
    /// </summary>
    UIButton btn1;

    /// <summary>
    /// 元宝购买BUFF
    /// </summary>
    UIButton btn2;

    /// <summary>
    /// 伤害面板隐藏位置
    /// </summary>
    Vector3 hitHidePos;
    
    /// <summary>
    /// 伤害面板显示位置
    /// </summary>
    Vector3 hitShowPos;

    /// <summary>
    /// 规则面板隐藏位置
    /// </summary>
    Vector3 ruleHidePos;

    /// <summary>
    /// 规则面板显示位置
    /// </summary>
    Vector3 ruleShowPos;

    /// <summary>
    /// 时间Label
    /// </summary>
    UILabel timeLabel;

    /// <summary>
    /// 血量Label
    /// </summary>
    UILabel bloodLabel;

    /// <summary>
    /// BOSS名字Label
    /// </summary>
    UILabel nameLabel;

    /// <summary>
    /// 时间类型Label
    /// </summary>
    UILabel timeTypeLabel;

    /// <summary>
    /// 铜钱BUFF加成伤害面板
    /// </summary>
    Transform percentTf1;

    /// <summary>
    /// 元宝BUFF加成伤害面板
    /// </summary>
    Transform percentTf2;

    /// <summary>
    /// 铜钱BUFF加成伤害LABEL
    /// </summary>
    UILabel percentLabel1;

    /// <summary>
    /// 元宝BUFF加成伤害LABEL
    /// </summary>
    UILabel percentLabel2;

    /// <summary>
    /// 血量进度条
    /// </summary>
    UISlider bloodSlider;
    
    /// <summary>
    /// 头像Texture
    /// </summary>
    UITexture headIconTexture;

    /// <summary>
    /// 排名UIGrid
    /// </summary>
    UIGrid hurtRankGrid;

    /// <summary>
    /// 伤害排名列表
    /// </summary>
    List<WorldBossHurtItemGrid> hurtItemList;

    /// <summary>
    /// 我的伤害排名
    /// </summary>
    WorldBossHurtItemGrid myRankHurtItemGrid;

    /// <summary>
    /// 规则面板是否显示
    /// </summary>
    bool isRuleShow = true;

    /// <summary>
    /// Purchase counts from the last buff response; the buy prompts look up level count + 1.
    /// </summary>
    int coinCount = 0;
    int goldCount = 0;

    /// <summary>
    /// 同步伤害排名消息
    /// </summary>
    stSyncWBInfo_SC stSyncWorldBossInfo = null;

    /// <summary>
    /// 主界面信息
    /// </summary>
    stRetWBMainInfo_SC worldBossMainInfo;

    /// <summary>
    /// 倒计时
    /// </summary>
    int waitTime;

    /// <summary>
    /// Finds every child by path and wires the click handlers; the panel's prefab hierarchy must
    /// contain all of these paths.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        isHideSelf = false;
        hitInfoTf = base.transform.Find("hitInfoSp");
        // The rank panel starts hidden; UpdateView only activates it once the state is 2.
        hitInfoTf.gameObject.SetActive(false);
        ruleInfoTf = base.transform.Find("ruleInfoSp");
        bossHeadTf = base.transform.Find("bossHeadSp");
        timeTf = base.transform.Find("bossHeadSp/timeSp");
        ResizeUtil.AlignToTop(bossHeadTf.gameObject);

        // Hidden positions are the shown ones shifted right, 700 units for the rank panel and 500
        // for the rule panel; for example, a shown x of -100 gives a hidden x of 600. The tweens
        // below only ever move between these pairs.
        hitShowPos = hitInfoTf.localPosition;
        hitHidePos = new Vector3(hitShowPos.x + 700, hitShowPos.y, hitShowPos.z);
        ruleShowPos = ruleInfoTf.localPosition;
        ruleHidePos = new Vector3(ruleShowPos.x + 500, ruleShowPos.y, ruleShowPos.z);

        hitHideBtn = CommonUtil.GetComponent<UIButton>(base.transform, "hitInfoSp/btnHide");
        ruleHideBtn = CommonUtil.GetComponent<UIButton>(base.transform, "ruleInfoSp/btnHide");
        ruleShowBtn = CommonUtil.GetComponent<UIButton>(base.transform, "btnShow");
        levelBtn = CommonUtil.GetComponent<UIButton>(base.transform, "bossHeadSp/levelBtn");
        btn1 = CommonUtil.GetComponent<UIButton>(base.transform, "btn1");
        btn2 = CommonUtil.GetComponent<UIButton>(base.transform, "btn2");


        // The show-rules button is only made visible by UpdateView in state 1, or by
        // OnHideRuleInfoPanel during state 1.
        ruleShowBtn.gameObject.SetActive(false);
        UIEventListener.Get(hitHideBtn.gameObject).onClick = OnHideHitInfoPanel;
        UIEventListener.Get(ruleHideBtn.gameObject).onClick = OnHideRuleInfoPanel;
        UIEventListener.Get(ruleShowBtn.gameObject).onClick = OnShowRuleInfoPanel;
        UIEventListener.Get(levelBtn.gameObject).onClick = OnLevelBtnClick;
        UIEventListener.Get(btn1.gameObject).onClick = OnCoinBtnClick;
        UIEventListener.Get(btn2.gameObject).onClick = OnGoldBtnClick;

        timeLabel = CommonUtil.GetComponent<UILabel>(base.transform, "bossHeadSp/timeSp/timeTxt");
        bloodLabel = CommonUtil.GetComponent<UILabel>(base.transform, "bossHeadSp/bloodTxt");
        nameLabel = CommonUtil.GetComponent<UILabel>(base.transform, "bossHeadSp/nameTxt");
        timeTypeLabel = CommonUtil.GetComponent<UILabel>(base.transform, "bossHeadSp/timeSp/teamTxt");
        bloodSlider = CommonUtil.GetComponent<UISlider>(base.transform, "bossHeadSp/bloodBarSp");
        headIconTexture = CommonUtil.GetComponent<UITexture>(base.transform, "bossHeadSp/headIconTexture");
        hurtRankGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "hitInfoSp/rankList/hasGrid");

        percentTf1 = base.transform.Find("percentSp1");
        percentTf2 = base.transform.Find("percentSp2");
        percentLabel1 = CommonUtil.GetComponent<UILabel>(base.transform, "percentSp1/percentLabel");
        percentLabel2 = CommonUtil.GetComponent<UILabel>(base.transform, "percentSp2/percentLabel");

        // Static captions are localized once here; the dynamic labels are filled in later by the
        // refresh methods.
        base.transform.Find("teamTxt0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("属性提升");
        base.transform.Find("teamTxt1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("属性提升");
        base.transform.Find("bossHeadSp/timeSp/teamTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余时间：");
        base.transform.Find("hitInfoSp/labelTitle").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("伤害排名");
        base.transform.Find("ruleInfoSp/labelTitle").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动规则");
        base.transform.Find("ruleInfoSp/LeftBloodTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("击退入侵者，保卫中原武林！按照给予boss的伤害量获得奖励，伤害排名靠前的玩家将获得额外奖励，若未成功击退则仅可获得少量奖励。");
    }

    /// <summary>
    /// Previews the next coin level (type 0). With coinCount 2, this reads level 3's cost and
    /// percentage; when the table has no next level, the click does nothing.
    /// </summary>
    void OnCoinBtnClick(GameObject obj)
    {
        WorldBossBuffItemInfo temp = SingletonInstance<WorldBossXml>.Instance.GetXmlItemInfo(coinCount + 1, 0);
        if (temp != null)
        {
            string str = LanguageXml.GetLanguage("是否花费") + temp.cost + LanguageXml.GetLanguage("铜币") + LanguageXml.GetLanguage("提升") + temp.perCent + LanguageXml.GetLanguage("%基础属性？");
            
            Alert.Show(str, () =>
            {
                    // Only sends the request; coinCount changes when the WorldBossBuffBuyResult
                    // event comes back.
                    SingletonInstance<WorldBossManager>.Instance.RequestBuyBuffCount(0);
            });
        }
    }
    
    /// <summary>
    /// Same flow as the coin button, but uses type 1 and goldCount.
    /// </summary>
    void OnGoldBtnClick(GameObject obj)
    {
        WorldBossBuffItemInfo temp = SingletonInstance<WorldBossXml>.Instance.GetXmlItemInfo(goldCount + 1, 1);
        if (temp != null)
        {
            string str = LanguageXml.GetLanguage("是否花费") + temp.cost + LanguageXml.GetLanguage("元宝") + LanguageXml.GetLanguage("提升") + temp.perCent + LanguageXml.GetLanguage("%基础属性？");

            Alert.Show(str, () =>
            {
                SingletonInstance<WorldBossManager>.Instance.RequestBuyBuffCount(1);
            });
        }
    }

    /// <summary>
    /// 离开按钮回调
    /// </summary>
    /// <param name="obj"></param>
    void OnLevelBtnClick(GameObject obj)
    {
        string str = LanguageXml.GetLanguage("确定离开外敌来袭？");
        // Leaves only after the player confirms, by loading the main city scene.
        Alert.Show(str, () =>
        {
            SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
        });
    }

    /// <summary>
    /// 隐藏排行信息面板
    /// </summary>
    /// <param name="obj"></param>
    void OnHideHitInfoPanel(GameObject obj)
    {
        // Swaps the panels, with the rank panel sliding out and the rule panel sliding back in;
        // isRuleShow is left as it was.
        TweenPosition.Begin(hitInfoTf.gameObject, TWEEN_TIME, hitHidePos);
        TweenPosition.Begin(ruleInfoTf.gameObject, TWEEN_TIME, ruleShowPos);
        ruleShowBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 隐藏规则面板
    /// </summary>
    /// <param name="obj"></param>
    void OnHideRuleInfoPanel(GameObject obj)
    {
        // Clearing isRuleShow stops UpdateView from calling this method again on later state-2
        // updates.
        isRuleShow = false;
        TweenPosition.Begin(ruleInfoTf.gameObject, TWEEN_TIME, ruleHidePos);
        TweenPosition.Begin(hitInfoTf.gameObject, TWEEN_TIME, hitShowPos);
        // The show button is offered only before the fight starts (state 1); in state 2 UpdateView
        // keeps it hidden.
        if (worldBossMainInfo != null && worldBossMainInfo.state == 1)
        {
            ruleShowBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 显示规则面板
    /// </summary>
    /// <param name="obj"></param>
    void OnShowRuleInfoPanel(GameObject obj)
    {
        isRuleShow = true;
        ruleShowBtn.gameObject.SetActive(false);
        TweenPosition.Begin(ruleInfoTf.gameObject, TWEEN_TIME, ruleShowPos);
    }

    /// <summary>
    /// Builds a new row list on every show; RefreshBossHurtRankInfo indexes it up to
    /// SHOW_MAX_COUNT, so it must hold exactly that many rows.
    /// </summary>
    protected override void OnShow()
    {
        base.OnShow();
        hurtItemList = new List<WorldBossHurtItemGrid>();
        for (int i = 0; i < SHOW_MAX_COUNT; i++)
        {
            WorldBossHurtItemGrid tempGrid = WorldBossHurtItemGrid.GetItemGrid();
            hurtRankGrid.AddChild(tempGrid.transform);
            tempGrid.transform.localScale = Vector3.one;
            NguiUtil.BringToTop(base.gameObject, tempGrid.gameObject);
            hurtItemList.Add(tempGrid);
        }

        myRankHurtItemGrid = WorldBossHurtItemGrid.GetItemGrid();
        // The player's own row starts empty until ranking data arrives.
        myRankHurtItemGrid.Clear();
        myRankHurtItemGrid.transform.parent = base.transform.Find("hitInfoSp/myRankCont");
        myRankHurtItemGrid.transform.localPosition = Vector3.zero;
        
        //基础数据事件监听
        WorldBossManager.AddEventListener("WorldBossMainInfo", OnGetWorldBossMainInfo);//主界面数据
        // Listeners are registered before the requests below are sent, so the responses find a
        // handler.
        WorldBossManager.AddEventListener("WorldBossSyncInfo", OnGetWorldBossSyncInfo);//同步信息
        WorldBossManager.AddEventListener("WorldBossBattleResult", OnGetWorldBossBattleResult);//战斗结束

        //购买Buff
        WorldBossManager.AddEventListener("WorldBossBuffCount", OnGetWorldBossBuffInfo);
        WorldBossManager.AddEventListener("WorldBossBuffBuyResult", OnGetWorldBossBuffBuyResult);
        
        //发送请求
        SingletonInstance<WorldBossManager>.Instance.RequestWorldBossMainInfo();
        SingletonInstance<WorldBossManager>.Instance.RequestBuffCountInfo();
    }

    /// <summary>
    /// Removes exactly the handlers added in OnShow, so a hidden panel gets no more updates.
    /// </summary>
    protected override void OnHide()
    {
        base.OnHide();
        //移除监听
        WorldBossManager.RemoveEventListener("WorldBossMainInfo", OnGetWorldBossMainInfo);
        WorldBossManager.RemoveEventListener("WorldBossSyncInfo", OnGetWorldBossSyncInfo);
        WorldBossManager.RemoveEventListener("WorldBossBattleResult", OnGetWorldBossBattleResult);

        WorldBossManager.RemoveEventListener("WorldBossBuffCount", OnGetWorldBossBuffInfo);
        WorldBossManager.RemoveEventListener("WorldBossBuffBuyResult", OnGetWorldBossBuffBuyResult);
    }

    /// <summary>
    /// 购买buffer回应
    /// </summary>
    /// <param name="e"></param>
    void OnGetWorldBossBuffBuyResult(BaseEvent e)
    {
        // Only a ret of 0 updates anything; a failed purchase leaves the counts and buttons
        // unchanged.
        WorldBossEvent worldEvent = (WorldBossEvent)e;
        stRetWBBuf_SC retMsg = (stRetWBBuf_SC)worldEvent.data;
        if (retMsg != null && retMsg.ret == 0)
        {
            coinCount = (int)retMsg.gc;
            goldCount = (int)retMsg.dc;

            // Both buff types are refreshed, because the response carries both counts.
            RefreshBuffCountInfo(btn1, percentLabel1, percentTf1, 0, (int)retMsg.gc);
            RefreshBuffCountInfo(btn2, percentLabel2, percentTf2, 1, (int)retMsg.dc);
        }
    }

    /// <summary>
    /// buff次数信息回应 用于刷新按钮显示
    /// </summary>
    /// <param name="e"></param>
    void OnGetWorldBossBuffInfo(BaseEvent e)
    {
        // Unlike the buy result, this handler has no ret check; any non-null message overwrites
        // the counts.
        WorldBossEvent worldEvent = (WorldBossEvent)e;
        stRetWBBufCount_SC retMsg = (stRetWBBufCount_SC)worldEvent.data;
        if (retMsg != null)
        {
            coinCount = (int)retMsg.gc;
            goldCount = (int)retMsg.dc;

            RefreshBuffCountInfo(btn1, percentLabel1, percentTf1, 0, (int)retMsg.gc);
            RefreshBuffCountInfo(btn2, percentLabel2, percentTf2, 1, (int)retMsg.dc);
        }
    }

    /// <summary>
    /// Uses count, the number already bought, in two lookups. The entry at count supplies the
    /// current bonus label, and its panel is hidden when no such entry exists. The entry at count +
    /// 1 decides the button: with no next level, SetGreyAndBoxCollider gets true. For example,
    /// count 3 shows level 3's addPercent and checks level 4.
    /// </summary>
    void RefreshBuffCountInfo(UIButton btn, UILabel label, Transform tf, int buyType, int count)
    {
        WorldBossBuffItemInfo temp = SingletonInstance<WorldBossXml>.Instance.GetXmlItemInfo(count, buyType);//读取显示的数据
        if (temp == null)
        {
            tf.gameObject.SetActive(false);
        }
        else
        {
            tf.gameObject.SetActive(true);
            label.text = temp.addPercent + "%";
        }

        WorldBossBuffItemInfo nextTemp = SingletonInstance<WorldBossXml>.Instance.GetXmlItemInfo(count + 1, buyType);//读取按钮状态
        if (nextTemp == null)
        {
            NguiUtil.SetGreyAndBoxCollider(btn.gameObject, true);
        }
        else
        {
            NguiUtil.SetGreyAndBoxCollider(btn.gameObject, false);
        }
    }
    
    /// <summary>
    /// BOSS被打死回调
    /// </summary>
    /// <param name="e"></param>
    void OnGetWorldBossBattleResult(BaseEvent e)
    {
        // Acts only when the manager has stored a death result. It is also called from UpdateView
        // with a null event, which is harmless because the parameter is never read.
        if (SingletonInstance<WorldBossManager>.Instance.worldBossResult != null)
        {
            //显示奖励界面
            ModuleManager.Show(ModuleEnum.UI_WORLD_BOSS_REWARD, SingletonInstance<WorldBossManager>.Instance.worldBossResult);
            // After opening the reward module, it broadcasts WorldBossEnd to other listeners.
            WorldBossManager.DispathcEvent(new WorldBossEvent("WorldBossEnd", null));
        }
    }

    /// <summary>
    /// 血量同步
    /// </summary>
    /// <param name="e"></param>
    void OnGetWorldBossSyncInfo(BaseEvent e)
    {
        WorldBossEvent worldEvent = (WorldBossEvent)e;
        // Keeps the latest sync message and refreshes blood and ranking from it, but not the head
        // or the timer.
        stSyncWorldBossInfo = (stSyncWBInfo_SC)worldEvent.data;

        RefreshBossBloodInfo(stSyncWorldBossInfo.blood, stSyncWorldBossInfo.blood_max);
        RefreshBossHurtRankInfo(stSyncWorldBossInfo.rank_list);
    }

    /// <summary>
    /// 主界面信息回调
    /// </summary>
    /// <param name="e"></param>
    private void OnGetWorldBossMainInfo(BaseEvent e)
    {
        WorldBossEvent worldEvent = (WorldBossEvent)e;
        // Stores the main info before UpdateView, which reads this field.
        worldBossMainInfo = (stRetWBMainInfo_SC)worldEvent.data;

        UpdateView();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    private void UpdateView()
    {
        // State 0 skips the whole layout refresh, and only the battle_state check below still
        // runs. States other than 1 and 2 still dispatch, restart the timer and refresh the head
        // and ranking.
        if (worldBossMainInfo.state != 0)
        {
            // Dispatched on every nonzero-state update, not just the first.
            WorldBossManager.DispathcEvent(new WorldBossEvent("WorldBossActive", null));

            if (worldBossMainInfo.state == 1)//活动即将开始
            {
                timeTypeLabel.text = LanguageXml.GetLanguage("即将开始：");
                ruleShowBtn.gameObject.SetActive(true);
                hitInfoTf.gameObject.SetActive(false);
            }
            else if (worldBossMainInfo.state == 2)//活动开启
            {
                timeTypeLabel.text = LanguageXml.GetLanguage("剩余时间：");
                // On entering state 2, this slides the rules away once; isRuleShow then stays
                // false.
                if (isRuleShow)
                {
                    OnHideRuleInfoPanel(null);
                }
                ruleShowBtn.gameObject.SetActive(false);
                hitInfoTf.gameObject.SetActive(true);
            }

            // The old repeating timer is cancelled first so that two timers never decrement
            // waitTime together. When left_time is 0, any running timer is left alone. With
            // left_time 90, the label shows 90 right away, and the first invoke at delay 0 drops
            // it to 89.
            if (worldBossMainInfo.left_time > 0)
            {
                CancelInvoke("RefreshWaitTime");
                waitTime = worldBossMainInfo.left_time;
                timeLabel.text = CommonUtil.GetCoolingTime((uint)waitTime);
                InvokeRepeating("RefreshWaitTime", 0, 1);
            }

            RefreshBossHeadInfo();
            RefreshBossHurtRankInfo(worldBossMainInfo.rank_list);
        }

        // A battle_state of 1 routes to the battle-result handler, which opens rewards only if a
        // death result is already stored.
        if (worldBossMainInfo.battle_state == 1)
        {
            OnGetWorldBossBattleResult(null);
        }
    }

    /// <summary>
    /// 刷新Boss伤害排名
    /// </summary>
    void RefreshBossHurtRankInfo(List<stWBRankInfo> rankList)
    {
        // A null list leaves every row as it was. With three entries, rows 0 to 2 get data and
        // rows 3 to 9 are cleared.
        if (rankList != null)
        {
            int i;
            for (i = 0; i < SHOW_MAX_COUNT; i++)
            {
                if (i < rankList.Count)
                {
                    hurtItemList[i].stWorldBossRankInfo = rankList[i];
                }
                else
                {
                    hurtItemList[i].Clear();
                }
            }

            stWBRankInfo myInfo = null;
            // Searches the whole list, not only the top ten, for the local user; if the user
            // appears more than once, the last match wins.
            for (i = 0; i < rankList.Count; i++)
            {
                if (rankList[i].charid == Global.ActorInfo.UserID)
                {
                    myInfo = rankList[i];
                }
            }

            // A player with no entry gets the not-in-rank display instead of a stale value.
            if (myInfo != null)
            {
                myRankHurtItemGrid.stWorldBossRankInfo = myInfo;
            }
            else
            {
                myRankHurtItemGrid.SetNotInRankInfo();
            }
        }
    }

    /// <summary>
    /// 刷新BOSS头像和血量信息
    /// </summary>
    void RefreshBossHeadInfo()
    {
        // Name and icon are set only when fb is in fubenMap; the boss is the first entry of
        // TargetNpcList. The icon loads asynchronously, while blood is refreshed either way.
        if (SingletonInstance<ConfigManager>.Instance.fubenMap.ContainsKey((int)worldBossMainInfo.fb))
        {
            FubenConf info = SingletonInstance<ConfigManager>.Instance.fubenMap[(int)worldBossMainInfo.fb];
            NpcConf npcInfo = SingletonInstance<ConfigManager>.Instance.npcMap[info.TargetNpcList[0]];
            nameLabel.text = npcInfo.name;
            TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(npcInfo.actionId), OnHeadIconLoadComplete);
        }
        RefreshBossBloodInfo(worldBossMainInfo.blood, worldBossMainInfo.blood_max);
    }

    /// <summary>
    /// 刷新血量信息
    /// </summary>
    /// <param name="blood"></param>
    /// <param name="maxBlood"></param>
    void RefreshBossBloodInfo(uint blood, uint maxBlood)
    {
        bloodLabel.text = blood.ToString() + "/" + maxBlood.ToString();
        // The bar is the fraction of blood left; for example, 2500 of 10000 gives 0.25.
        bloodSlider.value = (float)((float)blood * 1.0f / (float)maxBlood);
    }

    /// <summary>
    /// 刷新剩余时间
    /// </summary>
    void RefreshWaitTime()
    {
        // Decrements before displaying, so a waitTime of 1 shows 0 and then stops the repeat.
        waitTime--;
        timeLabel.text = CommonUtil.GetCoolingTime((uint)waitTime);
        if (waitTime <= 0)
        {
            CancelInvoke("RefreshWaitTime");
        }
    }

    /// <summary>
    /// 头像加载完成回调
    /// </summary>
    /// <param name="texture"></param>
    void OnHeadIconLoadComplete(Texture2D texture)
    {
        // Guards the async icon callback in case headIconTexture is null when it fires.
        if (headIconTexture != null)
        {
            headIconTexture.mainTexture = texture;
        }
    }
}
