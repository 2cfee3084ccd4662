/*
 * Drives a VIP panel with six tabs, a VIP badge image and a recharge progress bar toward the next
 * VIP level. OnAwake caches widgets, sets localized captions and creates a DPActiveButtonManager
 * sized for the six tabs. OnShow requests VIP info from the server, subscribes to the reply and to
 * the module "hide" event, and draws the badge and progress bar from Global.ActorInfo. When the
 * reply arrives, InitInfo builds one DPActiveButton per tab from the reply's list and hands them
 * to the shared manager. OnHide removes both subscriptions that OnShow added.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class DPSystem : AppModule
{
    /// <summary>
    /// Set to the most recently awakened panel in OnAwake and never cleared here.
    /// </summary>
    public static DPSystem Instance;

    private DPActiveButtonManager dpManager;
    public DPActiveButtonManager DpManager
    {
        get { return dpManager; }
        set { dpManager = value; }
    }

    /// <summary>
    /// Indexed by tab slot 0–5, in step with transButton and objModule; filled only when the server
    /// reply reaches InitInfo.
    /// </summary>
    private DPActiveButton[] button;
    private UITexture vip_Texture;
    private UILabel progressLabel;
    private UISprite progressSprite;
    private UILabel nextLabel_1;
    private UILabel nextLabel_2;
    private UILabel label_Intro;
    /// <summary>
    /// Only one of next and max is active at a time: next while a higher VIP level exists in the
    /// config, max at the top level.
    /// </summary>
    private Transform next;
    private Transform max;

    /// <summary>
    /// Tab header transforms and their content panels, indexed by slot; InitInfo fills both arrays.
    /// </summary>
    private Transform[] transButton;
    private GameObject[] objModule;
    
    protected override void OnAwake()
    {
        Instance = this;
        // The tab count of 6 is fixed here, and transButton.Length sizes the manager, the button
        // array and the loop in InitInfo.
        transButton = new Transform[6];
        objModule = new GameObject[6];
        dpManager = new DPActiveButtonManager(transButton.Length);
        button = new DPActiveButton[transButton.Length];

        vip_Texture = CommonUtil.GetComponent<UITexture>(transform,"Bg/Change/Vip_Texture");
        progressLabel = CommonUtil.GetComponent<UILabel>(transform,"Bg/Change/progressLabel");
        progressSprite = CommonUtil.GetComponent<UISprite>(transform,"Bg/Change/progressSprite");
        nextLabel_1 = CommonUtil.GetComponent<UILabel>(transform,"Bg/Change/next/nextLabel_1");
        nextLabel_2 = CommonUtil.GetComponent<UILabel>(transform,"Bg/Change/next/nextLabel_2");
        label_Intro = CommonUtil.GetComponent<UILabel>(transform,"Bg/Change/intro");
        next = transform.Find("Bg/Change/next");
        max = transform.Find("Bg/Change/max");
        // Clicking the privilege sprite opens payment through Recharge.
        UIEventListener.Get(transform.Find("Bg/privilegeSprite").gameObject).onClick = Recharge;

        transform.Find("Bg/Change/max/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("VIP等级达到最高!");
        transform.Find("Bg/privilegeSprite/UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("充值");

        // Each tab has two caption labels, UILabel_5 and UILabel_51, and both get the same
        // localized text.
        transform.Find("Bg/StateButton/EveryWeek/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("每周礼包");
        transform.Find("Bg/StateButton/EveryWeek/UILabel_51").GetComponent<UILabel>().text = LanguageXml.GetLanguage("每周礼包");
        transform.Find("Bg/StateButton/RoleLevel/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色等级");
        transform.Find("Bg/StateButton/RoleLevel/UILabel_51").GetComponent<UILabel>().text = LanguageXml.GetLanguage("角色等级");
        transform.Find("Bg/StateButton/WuJueMiZHuan/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("五绝密藏");
        transform.Find("Bg/StateButton/WuJueMiZHuan/UILabel_51").GetComponent<UILabel>().text = LanguageXml.GetLanguage("五绝密藏");
        transform.Find("Bg/StateButton/GemTheKing/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("宝石之王");
        transform.Find("Bg/StateButton/GemTheKing/UILabel_51").GetComponent<UILabel>().text = LanguageXml.GetLanguage("宝石之王");
        transform.Find("Bg/StateButton/KnightCollect/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("侠客收集");
        transform.Find("Bg/StateButton/KnightCollect/UILabel_51").GetComponent<UILabel>().text = LanguageXml.GetLanguage("侠客收集");
        transform.Find("Bg/StateButton/MonthPresent/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("月充豪礼");
        transform.Find("Bg/StateButton/MonthPresent/UILabel_51").GetComponent<UILabel>().text = LanguageXml.GetLanguage("月充豪礼");

        // The weekly panel's current and next labels start empty until tab content is built.
        transform.Find("EveryWeek/currentV").GetComponent<UILabel>().text = string.Empty;
        transform.Find("EveryWeek/nextV").GetComponent<UILabel>().text = string.Empty;
    }

    protected override void OnShow()
    {
        //传一句请求，不然收到消息不显示红点这些
        ProtoManager.Send(new stReqVip7Info_CS());
        // Every OnShow adds this handler and OnHide removes it, so the pair must stay balanced or
        // the handler would run more than once.
        ProtoManager.AddMsgListener<stRetVip7Info_SC>(stRetVip7Info_SC);
        CloseButton.AddCloseButton(transform, Hide, null);
        SetVipTexture();
        SetInfo();
        // While the panel is shown, every "hide" event raised through ModuleManager redraws the
        // badge and progress bar from the current actor data.
        ModuleManager.AddEventListener("hide",UpdateVipValue);
    }

    protected override void OnHide()
    {
        ModuleManager.RemoveEventListener("hide",UpdateVipValue);

        ProtoManager.RemoveMsgListener<stRetVip7Info_SC>(stRetVip7Info_SC);
    }

    void stRetVip7Info_SC(BaseEvent e)
    {
        ProtoEvent _events = e as ProtoEvent;
        // Only normal_list from the reply is used; it is passed unchanged to every tab.
        stRetVip7Info_SC _info = _events.GetData<stRetVip7Info_SC>();
        InitInfo(_info.normal_list);
    }

    void InitInfo(List<stNormalVip7Info> list)
    {
        // Each slot gets a fixed tab header path, panel path and DPStateEnum value; the switch
        // covers all six slots, so the default branch is never taken.
        for (int i = 0; i < transButton.Length; i++)
        {
            int index = i;
            switch (index)
            {
                default: break;

                case 0:
                    transButton[i] = transform.Find("Bg/StateButton/EveryWeek");
                    objModule[i] = transform.Find("EveryWeek").gameObject;
                    // Every tab receives the same reply list and the shared intro label, and each
                    // button picks what it needs by its state enum.
                    button[i] = new DPActiveButton(DPStateEnum.EveryWeek, objModule[i].transform, transButton[i],list, label_Intro);
                    break;
                case 1:
                    transButton[i] = transform.Find("Bg/StateButton/RoleLevel");
                    objModule[i] = transform.Find("RoleLevel").gameObject;
                    button[i] = new DPActiveButton(DPStateEnum.RoleLevel, objModule[i].transform, transButton[i],list, label_Intro);
                    break;
                case 2:
                    transButton[i] = transform.Find("Bg/StateButton/WuJueMiZHuan");
                    objModule[i] = transform.Find("WuJueMiZHuan").gameObject;
                    button[i] = new DPActiveButton(DPStateEnum.WuJueMiZHuan, objModule[i].transform, transButton[i],list, label_Intro);
                    break;
                case 3:
                    transButton[i] = transform.Find("Bg/StateButton/KnightCollect");
                    objModule[i] = transform.Find("KnightCollect").gameObject;
                    button[i] = new DPActiveButton(DPStateEnum.KnightCollect, objModule[i].transform,transButton[i],list, label_Intro);
                    break;
                case 4:
                    transButton[i] = transform.Find("Bg/StateButton/GemTheKing");
                    objModule[i] = transform.Find("GemTheKing").gameObject;
                    button[i] = new DPActiveButton(DPStateEnum.GemTheKing, objModule[i].transform,transButton[i],list, label_Intro);
                    break;
                case 5:
                    transButton[i] = transform.Find("Bg/StateButton/MonthPresent");
                    objModule[i] = transform.Find("MonthPresent").gameObject;
                    button[i] = new DPActiveButton(DPStateEnum.MonthPresent, objModule[i].transform,transButton[i],list, label_Intro);
                    break;
            }
            // Renames the tab header's GameObject to its slot index as text, for example "2" for
            // WuJueMiZHuan.
            transButton[i].name = i.ToString();
            dpManager.AddState(button[i]);
            // The manager switches to each tab as it is added and re-sorts; the selection this
            // leaves is replaced after the loop.
            dpManager.ChangeState(transButton[i].gameObject);
            dpManager.UpdateSort();
            // A click on a tab header passes that header's GameObject to the manager's
            // ChangeState.
            UIEventListener.Get(transButton[i].gameObject).onClick = dpManager.ChangeState;
        }
        // After all tabs exist, every state is closed and the first tab, EveryWeek, is selected;
        // only then are red points refreshed and the tabs sorted.
        dpManager.CloseAllState();
        dpManager.ChangeState(transButton[0].gameObject);
        dpManager.UpdateRedPoint();
        dpManager.UpdateSort();
    }

    void UpdateVipValue(BaseEvent obj)
    {
        SetVipTexture();
        SetInfo();
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="go"></param>
    void Recharge(GameObject go)
    {
        PayManager.Pay();
    }

    /// <summary>
    /// 设置进度条
    /// </summary>
    void SetInfo()
    {
        // The next level is looked up in vipConfDictionary; if it has no entry, the player is
        // treated as being at the top level.
        int nextVipLevel = (int)Global.ActorInfo.VipLevel+1;
        if (SingletonInstance<ConfigManager>.Instance.vipConfDictionary.ContainsKey(nextVipLevel))
        {
            next.gameObject.SetActive(true);
            max.gameObject.SetActive(false);
            VipConf conf = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[nextVipLevel];
            progressLabel.text = Global.ActorInfo.RechargeNum + "/" + conf.money;
            // The bar is 668 wide at full, scaled by the recharged share; for example, 250
            // recharged toward 1000 gives a width of 0.25 × 668 = 167.
            progressSprite.width = (int)(((float)Global.ActorInfo.RechargeNum / (float)conf.money) * 668);
            // At zero recharge the bar sprite is hidden instead of drawn at zero width.
            progressSprite.gameObject.SetActive(Global.ActorInfo.RechargeNum != 0);
            // The gold-coloured prefix is followed by the amount still needed, for example 1000 −
            // 250 = 750.
            nextLabel_1.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("再充值"),new Color(222f/255,187f/255,67f/255))+(conf.money - Global.ActorInfo.RechargeNum);
            nextLabel_2.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("升级为"), new Color(222f/255,187f/255,67f/255)) + NguiUtil.GetColorString("V" + nextVipLevel, Color.red);
        }
        else
        {
            next.gameObject.SetActive(false);
            max.gameObject.SetActive(true);
            // At the top level, the progress label uses the current level's config money, and the
            // bar is drawn at its full width.
            VipConf conf = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[nextVipLevel-1];
            progressLabel.text = Global.ActorInfo.RechargeNum + "/" + conf.money;
            progressSprite.width = 668;
        }
    }

    /// <summary>
    /// 设置Vip图片
    /// </summary>
    void SetVipTexture()
    {
        int id = 0;
        int vip = (int)Global.ActorInfo.VipLevel;
        // The icon id depends on the level: below 13 it is level + 252 (VIP 12 gives 264), from 13
        // upward it is level + 273 (VIP 13 gives 286).
        if (vip < 13)
        {
            id = vip + 252;
        }
        else
        {
            id = vip + 273;
        }
        TextureLoader.Load(AssetUtil.GetItemIconUrl(id), texture =>
        {
            // When the loader calls back, the texture is applied and the widget is resized to the
            // texture's pixel size.
            if (vip_Texture != null)
            {
                vip_Texture.mainTexture = texture;
                vip_Texture.MakePixelPerfect();
            }
        });
    }
}
