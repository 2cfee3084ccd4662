using UnityEngine;
using System;

public class ActorInfoPanel : AppModule
{
    const int POWER_MAX_LEN = 464;
    GameObject m_jienengkai;
    GameObject m_jienengguan;
    GameObject m_showPlayer;
    GameObject m_hidePlayer;
    GameObject m_SheZhi;
    GameObject m_ZhiLiao;
    GameObject m_di;
    GameObject m_zhong;
    GameObject m_gao;
    GameObject mdi;
    GameObject mzhong;
    GameObject mgao;
    GameObject openMusiceBtn;
    GameObject closeMusiceBtn;
    GameObject openSoundBtn;
    GameObject closeSoundBtn;
    GameObject showPaoBtn;
    GameObject hidePaoBtn;
    NavigateGroup tagGroup;
    GameObject openQuickFightBtn;
    GameObject closeQuickFightBtn;
    UISlider m_VoiceSlider;
    UIButton m_jienengkaiguan;
    UIButton m_isShowPlayer;

    public static Gamelogic.Extensions.ObservedValue<int> locationId = new Gamelogic.Extensions.ObservedValue<int>(0);
    public static Gamelogic.Extensions.ObservedValue<string> locationAreaName1 = new Gamelogic.Extensions.ObservedValue<string>(String.Empty);
    public static Gamelogic.Extensions.ObservedValue<string> locationAreaName2 = new Gamelogic.Extensions.ObservedValue<string>(String.Empty);
    public static Gamelogic.Extensions.ObservedValue<string> locationAreaName3 = new Gamelogic.Extensions.ObservedValue<string>(String.Empty);


    UILabel m_percent;
    UILabel m_vipLevel;
    UILabel m_force;
    UILabel m_name;
    UILabel m_level;
    UILabel m_menPai;
    UILabel m_allRecover;
    UILabel m_nextRecover;
    UILabel m_chengHao;
    UILabel m_camp;

    UITexture m_icon;

    UIButton m_backToCamp;
    UIButton m_changeName;
    UIButton m_news;
    UIButton m_backToCapital;
    UIButton m_teQuan;
    UIButton m_addEnergry;

    UISprite m_jingYan;


    float percent = 0;
    int second, minute, hour, endTime = 0;
    string secondTime, minuteTime, hourTime;
    int second1, minute1, hour1, endTime1 = 0;
    string secondTime1, minuteTime1, hourTime1;

    GuideInfo guideInfo = null;

    //切换区域
    ChooseArea chooseArea;
    GameObject chageeAdress;
    UILabel chageeAdressTxt;

    public int targetMapId = 136;

    protected override void OnAwake()
    {
        isTryGC = true;
        tagGroup = CommonUtil.GetComponent<NavigateGroup>(transform, "NavigateGroup");
        tagGroup.OnSelect = SelectTag;

        CloseButton.AddCloseButton(this.transform, Hide);

        m_SheZhi = transform.Find("shezhi").gameObject;
        m_ZhiLiao = transform.Find("ziliao").gameObject;
        chooseArea = transform.Find("choosearea").gameObject.AddComponent<ChooseArea>();

        m_showPlayer = transform.Find("shezhi/qitawanjia/showPlayer").gameObject;
        m_hidePlayer = transform.Find("shezhi/qitawanjia/hidePlayer").gameObject;

        m_jienengguan = transform.Find("shezhi/jieneng/jienengguan").gameObject;
        m_jienengkai = transform.Find("shezhi/jieneng/jienengkai").gameObject;

        m_di = transform.Find("shezhi/huamian/di").gameObject;
        m_zhong = transform.Find("shezhi/huamian/zhong").gameObject;
        m_gao = transform.Find("shezhi/huamian/gao").gameObject;
        mdi = transform.Find("shezhi/huamian/mdi").gameObject;
        mzhong = transform.Find("shezhi/huamian/mzhong").gameObject;
        mgao = transform.Find("shezhi/huamian/mgao").gameObject;
        m_VoiceSlider = transform.Find("shezhi/shengyin/voiceslider").GetComponent<UISlider>();
        m_jienengkaiguan = transform.Find("shezhi/jieneng/jienengkaiguan").GetComponent<UIButton>();
        m_isShowPlayer = transform.Find("shezhi/qitawanjia/isShowPlayer").GetComponent<UIButton>();

        m_percent = transform.Find("ziliao/JingYan").GetComponent<UILabel>();
        m_vipLevel = transform.Find("ziliao/VipLevel").GetComponent<UILabel>();
        m_force = transform.Find("ziliao/Force").GetComponent<UILabel>();

        m_jingYan = transform.Find("ziliao/EnergryPercent").GetComponent<UISprite>();
        m_name = transform.Find("ziliao/Name").GetComponent<UILabel>();
        m_level = transform.Find("ziliao/Level").GetComponent<UILabel>();
        m_menPai = transform.Find("ziliao/MenPai").GetComponent<UILabel>();
        m_allRecover = transform.Find("ziliao/AllRecover").GetComponent<UILabel>();
        m_nextRecover = transform.Find("ziliao/NextRecover").GetComponent<UILabel>();
        m_chengHao = transform.Find("ziliao/ChengHao").GetComponent<UILabel>();
        m_name = transform.Find("ziliao/Name").GetComponent<UILabel>();
        m_camp = transform.Find("ziliao/Camp").GetComponent<UILabel>();

        m_icon = transform.Find("ziliao/Icon").GetComponent<UITexture>();

        m_news = transform.Find("ziliao/News").GetComponent<UIButton>();
        m_backToCapital = transform.Find("ziliao/BackToCapital").GetComponent<UIButton>();
        m_teQuan = transform.Find("ziliao/TeQuan").GetComponent<UIButton>();
        m_changeName = transform.Find("ziliao/ChangeName").GetComponent<UIButton>();

        m_backToCamp = transform.Find("ziliao/BackToCamp").GetComponent<UIButton>();

        m_addEnergry = transform.Find("ziliao/AddEnergry").GetComponent<UIButton>();

        openMusiceBtn = transform.Find("shezhi/shengyin/musiceSprite/openBtn").gameObject;
        closeMusiceBtn = transform.Find("shezhi/shengyin/musiceSprite/closeBtn").gameObject;
        openSoundBtn = transform.Find("shezhi/shengyin/soundSprite/openBtn").gameObject;
        closeSoundBtn = transform.Find("shezhi/shengyin/soundSprite/closeBtn").gameObject;
        showPaoBtn = transform.Find("shezhi/pingbiqipao/paopaoguan").gameObject;
        hidePaoBtn = transform.Find("shezhi/pingbiqipao/paopaokai").gameObject;
        openQuickFightBtn = transform.Find("shezhi/kuaisuzhandou/quickFightOpen").gameObject;
        closeQuickFightBtn = transform.Find("shezhi/kuaisuzhandou/quickFightClose").gameObject;


        GameObject homeBtn = transform.Find("shezhi/xitong/homeBtn").gameObject;
        GameObject fbBtn = transform.Find("shezhi/xitong/fbBtn").gameObject;
        GameObject bahaBtn = transform.Find("shezhi/xitong/bahaBtn").gameObject;
        GameObject kefuBtn = transform.Find("shezhi/xitong/kefuBtn").gameObject;

        if (Global.isOpenVip == false)
        {
            homeBtn.SetActive(false);
            fbBtn.SetActive(false);
            bahaBtn.SetActive(false);
            kefuBtn.SetActive(false);
        }

        UIEventListener.Get(homeBtn).onClick = OnHomeURL;
        UIEventListener.Get(fbBtn).onClick = OnFbURL;
        UIEventListener.Get(bahaBtn).onClick = OnBahaURL;
        UIEventListener.Get(kefuBtn).onClick = OnKefuURL;
        UIEventListener.Get(transform.Find("shezhi/shengyin/musiceSprite").gameObject).onClick = OnMusiceIsOpen;
        UIEventListener.Get(transform.Find("shezhi/shengyin/soundSprite").gameObject).onClick = OnSoundIsOpen;
        UIEventListener.Get(transform.Find("shezhi/pingbiqipao/paopaokaiguan").gameObject).onClick = OnPaoIsShow;
        UIEventListener.Get(transform.Find("shezhi/xitong/changeBtn").gameObject).onClick = OnChangeAccount;
        UIEventListener.Get(transform.Find("shezhi/kuaisuzhandou/quickFightTag").gameObject).onClick = OnQuickFightIsOpen;
        UIEventListener.Get(mdi).onClick = DiHuaZi;
        UIEventListener.Get(mzhong).onClick = ZhongHuaZi;
        UIEventListener.Get(mgao).onClick = GaoHuaZi;

        UIEventListener.Get(m_jienengkaiguan.gameObject).onClick = Kaiguan;
        UIEventListener.Get(m_isShowPlayer.gameObject).onClick = ShowOrHidePlayer;
        UIEventListener.Get(m_changeName.gameObject).onClick = ChangeName;
        UIEventListener.Get(m_backToCamp.gameObject).onClick = BackToCamp;
        UIEventListener.Get(m_teQuan.gameObject).onClick = TeQuan;
        UIEventListener.Get(m_news.gameObject).onClick = News;
        UIEventListener.Get(m_backToCapital.gameObject).onClick = BackToCapital;
        UIEventListener.Get(m_addEnergry.gameObject).onClick = AddEnergry;
        m_vipLevel.gameObject.SetActive(Global.isOpenVip);
        transform.Find("ziliao/UISprite_4").gameObject.SetActive(Global.isOpenVip);
        m_teQuan.gameObject.SetActive(Global.isOpenVip);
        transform.Find("ziliao/UILabel_3").gameObject.SetActive(Global.isOpenVip);
        if (null == guideInfo)
        {
            guideInfo = m_addEnergry.gameObject.AddComponent<GuideInfo>();
            guideInfo.id = 52001;
            guideInfo.transform = m_addEnergry.gameObject.transform;
        }

        m_di.SetActive(false);
        m_gao.SetActive(false);
        m_SheZhi.SetActive(false);

        //头像
        TextureLoader.Load(AssetUtil.GetHeroFightIconUrl((int)Global.ActorInfo.icon), OnIconLoad);
        //称号开关
        GameObject  chghName = transform.Find("ziliao/UILabel_21").gameObject;
        chghName.SetActive(Global.isOpenVip);
        m_changeName.gameObject.SetActive(Global.isOpenVip);
        GameObject changeNameBtn = transform.Find("ziliao/Name/ChangeNameBtn").gameObject;
        BoxCollider box = changeNameBtn.AddComponent<BoxCollider>();
        box.size = new Vector3(96,96,96);
        UIEventListener.Get(changeNameBtn).onClick =onShowChangeNamePanel;
        NguiUtil.CreateNewLabel(transform.Find("ziliao"), new Vector3(-508, 153f, 0), "ID: " + Global.ActorInfo.UserID, 38,488,bl_depth:10);
        #region  多语言显示
        transform.Find("shezhi/xitong/homeBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("游戏官网");
        transform.Find("shezhi/xitong/fbBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("FB粉丝团");
        transform.Find("shezhi/xitong/bahaBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("巴哈姆特");
        transform.Find("shezhi/xitong/kefuBtn/label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("客服中心");
        transform.Find("shezhi/ziliaotext").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("设置");
        transform.Find("ziliao/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("资料");
        transform.Find("ziliao/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("特权");
        transform.Find("ziliao/UILabel_14").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看公告");
        transform.Find("ziliao/UILabel_16").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("回到京城");
        chghName.GetComponent<UILabel>().text = LanguageXml.GetLanguage("更换称号");
        transform.Find("ziliao/UILabel_22").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("回到阵营");
        transform.Find("ziliao/UILabel_19").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("阵营：");
        transform.Find("ziliao/UILabel_17").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("称号：");
        transform.Find("ziliao/UILabel_12").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("下次恢复");
        transform.Find("ziliao/UILabel_10").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("全部恢复");
        transform.Find("ziliao/UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("体力");
        transform.Find("ziliao/UILabel_23").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("等级：");
        transform.Find("ziliao/UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派：");
        transform.Find("ziliao/UILabel_31").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("咨询界面");
        transform.Find("shezhi/shengyin").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("音量");
        transform.Find("shezhi/shengyin/yinyue").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("音乐");
        transform.Find("shezhi/shengyin/yinxiao").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("音效");
        transform.Find("shezhi/huamian").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("画质开关");
        transform.Find("shezhi/qitawanjia").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("隐藏玩家");
        transform.Find("shezhi/jieneng").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("必杀特效");
        transform.Find("shezhi/pingbiqipao").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("免疫气泡");
        transform.Find("shezhi/xitong/changeBtn/qihuan").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("切换账号");
        transform.Find("ziliao/ChageeAdressBtnTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("更改定位");
        transform.Find("ziliao/UISprite_30/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前位置") + "：";
        transform.Find("choosearea/cancelBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("取消");
        transform.Find("choosearea/okBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
        transform.Find("ziliao/UILabel_31").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("咨询界面");
       
        #endregion
        chageeAdressTxt = transform.Find("ziliao/UISprite_30/Label2").gameObject.GetComponent<UILabel>();
        chageeAdress = transform.Find("ziliao/ChageeAdress").gameObject;
        chooseArea.Hide();
    }

    private void onShowChangeNamePanel(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_ChangeNamePanel);
    }

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void gotoOfficialUrl();

    void OnHomeURL(GameObject go)
    {
#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("gotoElrotorPage");
#elif  UNITY_IPHONE
#endif
    }

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void gotoFansUrl();

    void OnFbURL(GameObject go)
    {
#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("gotoFansPage");
#elif  UNITY_IPHONE
#endif
    }

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void gotoBahaUrl();

    void OnBahaURL(GameObject go)
    {
#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("gotoBahamutPage");
#elif  UNITY_IPHONE
#endif
    }

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void gotoCustomerServiceUrl();

    void OnKefuURL(GameObject go)
    {
#if UNITY_ANDROID
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("gotoServicePage");
#elif  UNITY_IPHONE
#endif
    }

    void initQuickFight()
    {
        openQuickFightBtn.SetActive(MassiveBufferManager.UserInfo.quick_fight);
        closeQuickFightBtn.SetActive(!MassiveBufferManager.UserInfo.quick_fight);
    }

    void OnChangeAccount(GameObject go)
    {
        Alert.Show(LanguageXml.GetLanguage("确定要切换当前账号？"), () =>
        {
            SocketManager.BackToLoginPanel();
        });
    }

    void OnMusiceIsOpen(GameObject go)
    {
        int musicIsOpen = SettingManager.Instance.MusicIsOpen;
        if (musicIsOpen == 0)
        {
            musicIsOpen = 1;
            SettingManager.Instance.MusicIsOpen = musicIsOpen;
        }
        else
        {
            musicIsOpen = 0;
            SettingManager.Instance.MusicIsOpen = musicIsOpen;
        }
        openMusiceBtn.SetActive(musicIsOpen == 1);
        closeMusiceBtn.SetActive(musicIsOpen == 0);
        OnVoiceChange();
    }

    void OnSoundIsOpen(GameObject go)
    {
        int soundIsOpen = SettingManager.Instance.SoundIsOpen;
        if (soundIsOpen == 0)
        {
            soundIsOpen = 1;
            SettingManager.Instance.SoundIsOpen = soundIsOpen;
        }
        else
        {
            soundIsOpen = 0;
            SettingManager.Instance.SoundIsOpen = soundIsOpen;
        }
        openSoundBtn.SetActive(soundIsOpen == 1);
        closeSoundBtn.SetActive(soundIsOpen == 0);
        OnVoiceChange();
    }

    void OnQuickFightIsOpen(GameObject obj)
    {
        if (Global.isForbidQuickFight)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("此功能暂未开放"), 1.5f);
            return;
        }
        bool isFast = MassiveBufferManager.UserInfo.quick_fight;
        SettingManager.AddEventListener("updateQuickFightStatus", OnQuickFightChange);
        SettingManager.Instance.setQuickFightFlag(!isFast);
    }

    void OnQuickFightChange(BaseEvent e)
    {
        SettingManager.RemoveEventListener("updateQuickFightStatus", OnQuickFightChange);
        if (IsHide == false)
        {
            initQuickFight();
        }
    }

    void OnPaoIsShow(GameObject go)
    {
        int isShow = SettingManager.Instance.PaopaoIsShow;
        if (isShow == 0)
        {
            isShow = 1;
            SettingManager.Instance.PaopaoIsShow = isShow;
        }
        else
        {
            isShow = 0;
            SettingManager.Instance.PaopaoIsShow = isShow;
        }
        showPaoBtn.SetActive(isShow == 0);
        hidePaoBtn.SetActive(isShow == 1);
        SettingManager.Instance.PaopaoIsShow = isShow;
    }

    private void SelectTag(int index)
    {
        switch (index)
        {
            case 0:
                m_SheZhi.SetActive(false);
                m_ZhiLiao.SetActive(true);
                break;
            case 1:
                m_SheZhi.SetActive(true);
                m_ZhiLiao.SetActive(false);
                break;
            default:
                break;
        }
    }

    protected override void OnShow()
    {
        // 福利特权红点
        if(AppOpenManager.IsHaveRedpint(69))
        {
            m_teQuan.gameObject.AddComponent<RedPoint>();
        }

        tagGroup.Labels = LanguageXml.GetLanguage("资料") + "|" + LanguageXml.GetLanguage("设置");
        tagGroup.NormalDepth = -60;

        m_vipLevel.text = "v" + Global.ActorInfo.VipLevel;
        m_name.text = Global.ActorInfo.UserName;
        m_level.text = "Lv." + Global.ActorInfo.Level;
        if (Global.ActorInfo.campId == 1)//恶人谷
        {
            m_camp.text = LanguageXml.GetLanguage("恶人谷");
        }
        else if (Global.ActorInfo.campId == 2)//武林盟
        {
            m_camp.text = LanguageXml.GetLanguage("武林盟");
        }

        int conditionValue = SingletonInstance<ConfigManager>.Instance.appOpenConfMap[24].conditionList[0].value;
        if (Global.ActorInfo.Level < conditionValue)
        {
            m_menPai.text = LanguageXml.GetLanguage("(门派将在") + conditionValue + LanguageXml.GetLanguage("级后开启)");
        }
        else
        {
            m_menPai.text = "";
            m_menPai.text = Global.ActorInfo.GuildName;
        }

        //体力
        m_percent.text = string.Format("{0}/{1}", Global.ActorInfo.Power, Global.ActorInfo.MaxPower);
        if (Global.ActorInfo.Power >= Global.ActorInfo.MaxPower)
        {
            m_jingYan.width = POWER_MAX_LEN;

        }
        else
        {
            percent = (Convert.ToSingle(Global.ActorInfo.Power) / Convert.ToSingle(Global.ActorInfo.MaxPower)) * POWER_MAX_LEN;
            m_jingYan.width = (int)percent;
        }


        m_force.text = Global.ActorInfo.Force.ToString();

        bool check = (SettingManager.Instance.MusicIsOpen == 0);
        openMusiceBtn.SetActive(!check);
        closeMusiceBtn.SetActive(check);

        check = (SettingManager.Instance.SoundIsOpen == 0);
        openSoundBtn.SetActive(!check);
        closeSoundBtn.SetActive(check);

        check = (SettingManager.Instance.PaopaoIsShow == 0);
        showPaoBtn.SetActive(check);
        hidePaoBtn.SetActive(!check);

        m_VoiceSlider.value = SettingManager.Instance.VoiceValue;
        m_VoiceSlider.onChange.Add(new EventDelegate(OnVoiceChange));

        check = SettingManager.Instance.IsSkipBiShaSkill;
        m_jienengkai.SetActive(!check);
        m_jienengguan.SetActive(check);

        check = SettingManager.Instance.IsHidePlayer;
        m_showPlayer.SetActive(check);
        m_hidePlayer.SetActive(!check);

        initQuickFight();

        switch (SettingManager.Instance.GameQuality)
        {
            case 0:
                m_di.SetActive(true);
                m_zhong.SetActive(false);
                m_gao.SetActive(false);
                break;
            case 1:
                m_di.SetActive(false);
                m_zhong.SetActive(true);
                m_gao.SetActive(false);
                break;
            case 2:
                m_di.SetActive(false);
                m_zhong.SetActive(false);
                m_gao.SetActive(true);
                break;
            default:
                break;
        }
        this.endTime = (int)(Global.ActorInfo.MaxPower - Global.ActorInfo.Power) * 6 * 60;
        InvokeRepeating("NextUpdateTime", 0, 1f);
        InvokeRepeating("AllUpdateTime", 0, 1f);


        if (Global.ActorInfo.titleId != 0)
        {
            TitleConf conf = SingletonInstance<ConfigManager>.Instance.titleConfDictionary[Global.ActorInfo.titleId];
            m_chengHao.text = conf.name;
        }
        else
        {
            m_chengHao.text = LanguageXml.GetLanguage("无");
        }
        ProtoManager.AddMsgListener<ProtoMsg.stRetGetCurPos_SC>(onGetCurPosition);
        ProtoMsg.stReqGetCurPos_CS req_cs = new ProtoMsg.stReqGetCurPos_CS();
        ProtoManager.Send(req_cs);
        UIEventListener.Get(this.chageeAdress).onClick += onShowChooseArea;
        locationId.OnValueChange += this.LocationId_OnValueChange;
        LocationId_OnValueChange();
        UIEventListener.Get(this.transform.Find("ziliao/MesePanel").gameObject).onClick = onShowSocialPanel;

        SocialInfoPanel.headIconId.OnValueChange += this.HeadIconId_OnValueChange;
    }
    void HeadIconId_OnValueChange()
    {
        TextureLoader.Load(AssetUtil.GetHeroFightIconUrl((int)Global.ActorInfo.icon), OnIconLoad);
    }
    void onShowSocialPanel(GameObject go)
    {
        SocialInfoManager.DispatchEvent( new SocialInfoEvent(SocialInfoEvent.OPEN_SOCIAL_PANEL, Global.ActorInfo.UserID));
    }

    void LocationId_OnValueChange()
    {
        this.chageeAdressTxt.text = ActorInfoPanel.locationAreaName1.Value + " " + ActorInfoPanel.locationAreaName2.Value + " " + ActorInfoPanel.locationAreaName3.Value;
    }

    void onShowChooseArea(GameObject go)
    {
        this.chooseArea.Show();
    }

    protected override void OnHide()
    {
        SocialInfoPanel.headIconId.OnValueChange -= this.HeadIconId_OnValueChange;
        locationId.OnValueChange -= this.LocationId_OnValueChange;
        UIEventListener.Get(this.chageeAdress).onClick -= onShowChooseArea;
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetGetCurPos_SC>(onGetCurPosition);
        base.OnHide();
    }

    void onGetCurPosition(BaseEvent obj)
    {
        ProtoEvent e = obj as ProtoEvent;
        ProtoMsg.stRetGetCurPos_SC data = e.GetData<ProtoMsg.stRetGetCurPos_SC>();
        LocationConf conf;
        if (data.id <= 0)
        {
            conf = SingletonInstance<ConfigManager>.Instance.GetDefaultLocationConf();
            ProtoMsg.stReqCurPosition_CS currentReq = new ProtoMsg.stReqCurPosition_CS();
            currentReq.id = (uint)conf.id;
            currentReq.latitude = conf.latitude;
            currentReq.longitude = conf.longitude;
            ProtoManager.Send(currentReq);
           
        }
        else
        {
            conf = SingletonInstance<ConfigManager>.Instance.GetLocationConf(data.id);
        }
        locationAreaName1.Value = conf.area1;
        locationAreaName2.Value = conf.area2;
        locationAreaName3.Value = conf.area3;
        locationId.Value = conf.id;
    }

    void NextUpdateTime()
    {

        if (null != Global.ActorInfo)
        {
            this.endTime1 = 6 * 60 - (int)(TimeManager.Time - Global.ActorInfo.LastGetPowerTime);

            second1 = this.endTime1 % 60;
            minute1 = (this.endTime1 / 60) % 60;
            hour1 = this.endTime1 / 60 / 60;

            secondTime1 = second1 < 10 ? ":0" : ":";
            minuteTime1 = minute1 < 10 ? ":0" : ":";
            hourTime1 = hour1 < 10 ? "0" : "";
            m_nextRecover.text = hourTime1 + hour1 + minuteTime1 + minute1 + secondTime1 + second1;

            if (Global.ActorInfo.MaxPower <= Global.ActorInfo.Power)
            {
                m_nextRecover.text = "00:00:00";
                m_jingYan.width = POWER_MAX_LEN;
            }
            else
            {
                percent = (Convert.ToSingle(Global.ActorInfo.Power) / Convert.ToSingle(Global.ActorInfo.MaxPower)) * POWER_MAX_LEN;
                m_jingYan.width = (int)percent;
            }
            m_percent.text = string.Format("{0}/{1}", Global.ActorInfo.Power, Global.ActorInfo.MaxPower);

            if (this.endTime1 <= 0)
            {
                m_nextRecover.text = "00:00:00";
            }
        }
    }

    void AllUpdateTime()
    {
        if (null != Global.ActorInfo)
        {
            this.endTime = (int)(Global.ActorInfo.MaxPower - Global.ActorInfo.Power) * 6 * 60 - (int)(TimeManager.Time - Global.ActorInfo.LastGetPowerTime);

            second = this.endTime % 60;
            minute = (this.endTime / 60) % 60;
            hour = this.endTime / 60 / 60;

            secondTime = second < 10 ? ":0" : ":";
            minuteTime = minute < 10 ? ":0" : ":";
            hourTime = hour < 10 ? "0" : "";
            m_allRecover.text = hourTime + hour + minuteTime + minute + secondTime + second;
            if (this.endTime <= 0)
            {
                m_allRecover.text = "00:00:00";
            }

            if (Global.ActorInfo.MaxPower <= Global.ActorInfo.Power)
            {
                m_allRecover.text = "00:00:00";
                m_jingYan.width = POWER_MAX_LEN;
            }
            else
            {
                percent = (Convert.ToSingle(Global.ActorInfo.Power) / Convert.ToSingle(Global.ActorInfo.MaxPower)) * POWER_MAX_LEN;
                m_jingYan.width = (int)percent;
            }
            m_percent.text = string.Format("{0}/{1}", Global.ActorInfo.Power, Global.ActorInfo.MaxPower);
        }
    }

    void OnIconLoad(Texture2D tex)
    {
        m_icon.mainTexture = tex;
    }

    void AddEnergry(GameObject go)
    {
        PowerManager.Buy(null, null);

        UpdateGuideInfo(go);
    }

    void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning == true)
        {
            GuideInfo info = obj.GetComponent<GuideInfo>();
            info.isClick = true;
        }
    }

    void ChangeName(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_TITLE_PANEL);
    }

    void BackToCamp(GameObject go)
    {
        if (SceneManager.Instance.MapConf.processType != MapProcessType.MAP_PROCESS_5)
        {
            int targetMapId = SingletonInstance<ConfigManager>.Instance.GetCampMap((int)Global.ActorInfo.campId);

            if (SceneManager.Instance.MapID != targetMapId)
            {
                SceneManager.Instance.Load(targetMapId, SceneEnum.CITY);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前已在阵营"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前场景，此功能不可用"), 1.5f);
        }
    }

    void News(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_SYSTEM_NEWS, null, false);
    }

    void BackToCapital(GameObject go)
    {
        if (SceneManager.Instance.MapConf.processType != MapProcessType.MAP_PROCESS_5)
        {
            if (SceneManager.Instance.MapID != Global.mainCity)
            {
                SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前已在京城"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前场景，此功能不可用"), 1.5f);
        }
    }

    void TeQuan(GameObject go)
    {
        if (Global.ActorInfo.Level < 10)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
            return;
        }

        ModuleManager.Show(ModuleEnum.UI_VIP);
    }

    void DiHuaZi(GameObject go)
    {
        m_di.SetActive(true);
        m_zhong.SetActive(false);
        m_gao.SetActive(false);
        SettingManager.Instance.GameQuality = 0;
    }

    void ZhongHuaZi(GameObject go)
    {
        m_di.SetActive(false);
        m_zhong.SetActive(true);
        m_gao.SetActive(false);
        SettingManager.Instance.GameQuality = 1;
    }
    void GaoHuaZi(GameObject go)
    {
        m_di.SetActive(false);
        m_zhong.SetActive(false);
        m_gao.SetActive(true);
        SettingManager.Instance.GameQuality = 2;
    }

    void OnVoiceChange()
    {
        SettingManager.Instance.VoiceValue = m_VoiceSlider.value;

        SoundManager.Instance.SetUISoundVolume(SettingManager.Instance.SoundIsOpen == 0 ? 0 : m_VoiceSlider.value);
        SoundManager.Instance.SetSceneSoundVolume(SettingManager.Instance.MusicIsOpen == 0 ? 0 : m_VoiceSlider.value);
    }

    void Kaiguan(GameObject go)
    {
        bool check = SettingManager.Instance.IsSkipBiShaSkill;
        check = !check;
        SettingManager.Instance.IsSkipBiShaSkill = check;

        m_jienengkai.SetActive(!check);
        m_jienengguan.SetActive(check);
    }

    void ShowOrHidePlayer(GameObject go)
    {
        bool check = false;
        if (SettingManager.Instance.IsHidePlayer == true)
        {
            check = false;
            SettingManager.Instance.SetHidePlayer(check, new System.Action(() =>
            {
                PlayerManager.Instance.ShowPlayer(false);
            }));
        }
        else
        {
            check = true;
            SettingManager.Instance.SetHidePlayer(check, PlayerManager.Instance.CheckHidePlayer);
        }
        m_showPlayer.SetActive(check);
        m_hidePlayer.SetActive(!check);
    }
}
