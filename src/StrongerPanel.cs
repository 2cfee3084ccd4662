/*
 * Shows a three-tab list of ways to grow stronger, with a badge count on each tab. OnShow asks
 * HeroManager to refresh, and its one-shot update handler fills the player info and sends
 * stReqStrongerInfo_CS. onMainInfoBack turns the reply into StrongerConf entries, sets the tab
 * badges and shows the first tab. SwitchTag fills a pool of changeStrongItem rows, five made in
 * OnAwake and more added on demand, with the entries whose type matches the tab. Each row shows
 * its entry's text, icon and count, and its go button opens the module chosen by the entry's
 * index.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoMsg;
using UnityEngine;
public class StrongerPanel : AppModule
{

    /// <summary>
    /// Number of rows pre-created by OnAwake; SwitchTag adds more when a tab has more matching
    /// entries.
    /// </summary>
    private const int DEFAULT_GRID_NUM = 5;
    
    GameObject strongerItemCopy;
    List<changeStrongItem> strongerItemList;
    Transform playerInfoTran;
    UIScrollView scrollView;
    UIScrollBar scrollBar;
    UIGrid grid;
    UITexture headTexture;
    UILabel levelLabel;
    UILabel playerNameLabel;
    UILabel powerLabel;
    UILabel heroIntrLabel;
    Transform noItemTip;
    Transform redPointGroup;

    private string HERO_INTR_TXT = LanguageXml.GetLanguage("人在江湖，身不由己，我们能做的，只有不断变强！");
    /// <summary>
    /// Badges filled in OnAwake from the children redPoint_0 to redPoint_2; showRedPoint writes
    /// nums[i] to entry i.
    /// </summary>
    List<Transform> redPointList = new List<Transform>();
    NavigateGroup btnGroup;
    /// <summary>
    /// Entries from the last server reply; null until onMainInfoBack runs.
    /// </summary>
    List<StrongerConf> strongerConfList;

    public StrongerPanel()
    {
        
    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        btnGroup = transform.Find("btnGroup").GetComponent<NavigateGroup>();
        // Tab selection goes straight to SwitchTag with the zero-based tab index.
        btnGroup.OnSelect = SwitchTag;
        redPointGroup = transform.Find("redPointGroup");
        for (int i = 0; i < 3; i++)
        {
            redPointList.Add(redPointGroup.Find("redPoint_" + i));
        }

        strongerItemCopy = transform.Find("strongerItemCopy").gameObject;
        scrollView = transform.Find("scrollView").GetComponent<UIScrollView>();
        scrollBar = transform.Find("scrollBar").GetComponent<UIScrollBar>();
        grid = scrollView.transform.Find("grid").GetComponent<UIGrid>();
        playerInfoTran = transform.Find("playerInfoTran");
        headTexture = playerInfoTran.Find("headTexture").GetComponent<UITexture>();
        levelLabel = playerInfoTran.Find("levelLabel").GetComponent<UILabel>();
        playerNameLabel = playerInfoTran.Find("playerNameLabel").GetComponent<UILabel>();
        powerLabel = playerInfoTran.Find("powerLabel").GetComponent<UILabel>();
        heroIntrLabel = playerInfoTran.Find("heroIntrLabel").GetComponent<UILabel>();
        noItemTip = transform.Find("noItemTip");
        noItemTip.gameObject.SetActive(false);

        // Rows are pooled before any data arrives and stay inactive until SwitchTag assigns an
        // entry.
        generateGridTrans();

        transform.Find("bg/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我要变强");
    }


    protected override void OnHide()
    {
        // Both listeners are removed here because the hero update or the server reply may still be
        // outstanding when the panel hides.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        ProtoManager.RemoveMsgListener<stAckStrongerInfo_SC>(onMainInfoBack);
    }

    protected override void OnShow()
    {
        btnGroup.Labels = LanguageXml.GetLanguage("装备") + "|" + LanguageXml.GetLanguage("侠客") + "|" + LanguageXml.GetLanguage("培养");
        
        // The listener is added before UpdateList is called, so any update event it raises has a
        // handler.
        HeroManager.AddEventListener("update", OnHeroUpdate);    //更新侠客等级信息
        HeroManager.UpdateList();
    }

    //侠客更新完毕后
    void OnHeroUpdate(BaseEvent e)
    {
        // Removes itself so the chain runs once per OnShow. The reply listener is added before the
        // request is sent.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        generateHeroInfo();
        ProtoManager.AddMsgListener<stAckStrongerInfo_SC>(onMainInfoBack);
        ProtoManager.Send(new stReqStrongerInfo_CS());  //更新小红点
    }



    //生成滚动容器中的条目
    void generateGridTrans()
    {
        strongerItemList = new List<changeStrongItem>();
        for (int i = 0; i < DEFAULT_GRID_NUM; i++)
        {
            generateItem(i);
        }

    }

    void generateItem(int index)
    {
        // Rows are appended to both the grid and strongerItemList. When SwitchTag calls this with
        // count equal to the list length, strongerItemList[count] therefore exists afterwards.
        GameObject item = (GameObject)Instantiate(strongerItemCopy);
        item.name = "strongerItem_" + index;
        changeStrongItem csi = item.AddComponent<changeStrongItem>();
        item.SetActive(false);
        grid.AddChild(item.transform);
        item.transform.localPosition = Vector3.zero;
        strongerItemList.Add(csi);
    }


    void generateHeroInfo()
    {
        heroIntrLabel.text = HERO_INTR_TXT;

        levelLabel.text = "Lv:" + Global.ActorInfo.Level;
        playerNameLabel.text = Global.ActorHeroInfo.GetQualityName();
        powerLabel.text = LanguageXml.GetLanguage("战斗力：") + Global.ActorInfo.Force.ToString();
        TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(ConfigManager.Instance.heroConfMap[Global.ActorHeroID].actionResId), 
        (texture) => {
            // The load completes later, so the texture is applied only if headTexture still
            // exists.
            if (headTexture != null)
            {
                headTexture.mainTexture = texture;
            }
        });
    }
   
    //服务器返回小红点
    void onMainInfoBack(BaseEvent e)
    {
        // One-shot handler: it is removed first. Each info record is then looked up in
        // StrongerConfDict by groupid, and the server's showcnt and param are written onto that
        // configuration entry before it joins strongerConfList.
        ProtoManager.RemoveMsgListener<stAckStrongerInfo_SC>(onMainInfoBack);
        ProtoEvent tEvent = (ProtoEvent)e;
        stAckStrongerInfo_SC info = tEvent.GetData<stAckStrongerInfo_SC>();
        strongerConfList = new List<StrongerConf>();
        for (int i = 0; i < info.infos.Count; i++)
        {
            
                StrongerConf conf = ConfigManager.Instance.StrongerConfDict[(int)info.infos[i].groupid];
                conf.showCount = (int)info.infos[i].showcnt;
                conf.param = (int)info.infos[i].param;
                strongerConfList.Add(conf);
            
        }
        // Badges are computed from the whole list, and then tab 0 is displayed.
        showRedPoint();
        SwitchTag(0);
    }

    void showRedPoint()
    {
        // nums[0], nums[1] and nums[2] total the positive showCount values of types 1, 2 and 3;
        // other types are not counted. Two type-2 entries with 3 and 8 give nums[1] = 11.
        int[] nums = new int[3];
        for (int i = 0; i < strongerConfList.Count; i++)
        {
            if (strongerConfList[i].showCount > 0)
            {
                switch (strongerConfList[i].type)
                {
                    case 1:
                        nums[0] += strongerConfList[i].showCount;
                        break;

                    case 2:
                        nums[1] += strongerConfList[i].showCount;
                        break;

                    case 3:
                        nums[2] += strongerConfList[i].showCount;
                        break;
                }
            }
        }
        for (int i = 0; i < redPointList.Count; i++)
        {
            showLableNum(redPointList[i], nums[i]);
        }
    }

    void showLableNum(Transform tf, int num)
    {
        if (num > 0)
        {
            tf.gameObject.SetActive(true);
            tf.Find("Label").GetComponent<UILabel>().text = num.ToString();
            // Single-digit counts use a badge 40 wide and larger counts use 54, so 11 gets the
            // wider one. A count of zero or less hides the badge.
            tf.GetComponent<UISprite>().width = num <= 9 ? 40 : 54;
        }
        else
        {
            tf.gameObject.SetActive(false);
        }
    }

    void SwitchTag(int index)
    {
        // The navigate group may select a tab while the panel is hidden; nothing is drawn then.
        if (IsHide)
        {
            return;
        }

        index += 1; //导航组件默认是从0开始，需要加1

        int count = 0;
        // Before the first reply, or with no entries, the rows, the tip and the scroll position
        // are left as they were.
        if (strongerConfList != null && strongerConfList.Count > 0)
        {

            for (int i = 0; i < strongerConfList.Count; i++)
            {
                if (strongerConfList[i].type == index)
                {
                    // count grows by one per match, so here it can only equal the pool size, never
                    // exceed it.
                    if (count >= strongerItemList.Count)
                    {
                        generateItem(count);
                    }
                    strongerItemList[count].Conf = strongerConfList[i];
                    strongerItemList[count].gameObject.SetActive(true);
                    count++;
                }
            }
            // noItemTip shows only when the tab has no matching entries. Leftover pooled rows are
            // then deactivated.
            noItemTip.gameObject.SetActive(count == 0);
            for (; count < strongerItemList.Count; count++)
            {
                strongerItemList[count].gameObject.SetActive(false);
            }

            // The grid is laid out again after rows change visibility, then the scroll view is
            // reset to its start.
            grid.Reposition();
            scrollView.ResetPosition();
        }
    }


}

/// <summary>
/// One pooled row. Awake caches its labels and wires the go button, Conf fills the row, and
/// onClickGoBtn navigates.
/// </summary>
class changeStrongItem : MonoBehaviour
{
    UILabel tipsLabel;
    UILabel nameLabel;
    UILabel intrLabel;
    UILabel timesLabel;
    UIButton goBtn;
    UITexture iconTexture;
    UILabel yellowNumLabel;
    StrongerConf conf;
    /// <summary>
    /// The Conf setter writes to these cached fields, so Awake must have run before the first
    /// assignment.
    /// </summary>
    public void Awake()
    {
        tipsLabel = transform.Find("tipsLabel").GetComponent<UILabel>();
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        intrLabel = transform.Find("intrLabel").GetComponent<UILabel>();
        timesLabel = transform.Find("timesLabel").GetComponent<UILabel>();
        goBtn = transform.Find("goBtn").GetComponent<UIButton>();
        iconTexture = transform.Find("iconTexture").GetComponent<UITexture>();
        yellowNumLabel = transform.Find("yellowNumLabel").GetComponent<UILabel>();

        UIEventListener.Get(goBtn.gameObject).onClick = onClickGoBtn;
        transform.Find("goBtn/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("前往");
    }

    public StrongerConf Conf
    {
        get { return conf; }
        set
        {
            conf = value;
            // Assigning null stores it but leaves the row showing the previous entry.
            if (conf != null)
            {
                tipsLabel.text = conf.tips;
                nameLabel.text = conf.name;
                if (conf.intr != string.Empty)
                {
                    if ( conf.showCount > 0)
                    {
                        intrLabel.gameObject.SetActive(true);
                        // intr is split at '$' into the text before and after the count, each part
                        // wrapped in the NGUI colour tag [fff799]...[-]. An intr of "A$B" with
                        // showCount 3 becomes [fff799]A[-]3[fff799]B[-]. intr needs at least one
                        // '$' when the count is positive, since part [1] is read.
                        intrLabel.text = "[fff799]"
                + conf.intr.Split('$')[0]
                + "[-]" + conf.showCount 
                +"[fff799]" + conf.intr.Split('$')[1] + "[-]";
                    }
                    else//隐藏
                    {
                        intrLabel.gameObject.SetActive(false);
                    }
                }
                else
                {
                    intrLabel.gameObject.SetActive(false);
                }

                TextureLoader.Load(AssetUtil.GetItemIconUrl(conf.icon), (Texture2D texture) =>
                {
                    if (iconTexture != null)
                    {
                        iconTexture.mainTexture = texture;
                    }
                });

                // yellowNumLabel repeats showCount and is hidden when the count is zero or less.
                if (conf.showCount > 0)
                {
                    yellowNumLabel.gameObject.SetActive(true);
                    yellowNumLabel.text = conf.showCount.ToString();
                }
                else
                {
                    yellowNumLabel.gameObject.SetActive(false);
                }
            }

        }
    }

    void onClickGoBtn(GameObject obj)
    {
        if (conf == null)
        {
            return;
        }
        Debug.Log(conf.param);
        // Dispatches on conf.index. 101 to 105 open the equipment or gem modules, most on a given
        // page with conf.param. 201 to 204 open the daily tasks or the hero panel. 301 to 303 open
        // guild skills, the guild list or the secret book. Other values do nothing.
        switch (conf.index)
        {
            case 101:
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(conf.param,EquipNewPanel.EquipPanelFlag.QIANG_HUA), true, false, true);
                break;

            case 102:
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(conf.param, EquipNewPanel.EquipPanelFlag.SHENG_JIE), true, false, true);
                break;

            case 103:
                ModuleManager.Show(ModuleEnum.UI_BaoShi, null, true, false, true);
                break;

            case 104:
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(conf.param, EquipNewPanel.EquipPanelFlag.REFINING), true, false, true);
                break;

            case 105:
                ModuleManager.Show(ModuleEnum.UI_NEW_EQUIP, new EquipPanelData(conf.param, EquipNewPanel.EquipPanelFlag.PURIFICATION), true, false, true);
                break;



            case 201:
                TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_DIALY);
                break;


            case 202:
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData( conf.param, HeroPanelTag.SHENG_JI), true, false, true);
                break;

            case 203:
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(conf.param, HeroPanelTag.SHENG_JIE), true, false, true);
                break;

            case 204:
                ModuleManager.Show(ModuleEnum.UI_HERO, new HeroPanelData(conf.param, HeroPanelTag.XIU_LIAN), true, false, true);
                break;




            case 301:
                // A positive GuildID counts as membership and opens the guild skill panel with
                // conf.param; otherwise the guild list opens.
                if (Global.ActorInfo.GuildID > 0)
                {
                    ModuleManager.Show(ModuleEnum.UI_GANG_SKILL_PANEL, conf.param, true, false, true);
                }
                else
                {
                    ModuleManager.Show(ModuleEnum.UI_GUILD_LIST, null, true, false, true);
                }
                break;

            case 302:
                ModuleManager.Show(ModuleEnum.UI_SecretBook,null, true, false, true);
                break;

            case 303:
                ModuleManager.Show(ModuleEnum.UI_SecretBook, null, true, false, true);
                break;
        }
    }
}
