/*
 * Draws one row of the enemy list and handles its two buttons. Setting enemyInfo redraws the row,
 * so Index must be set first for the background to use the right index. The revenge button runs
 * local checks, then sends a request. A success reply triggers a hero list update, and that update
 * event starts a battle against the heroes named in the reply. Each listener removes itself when
 * it fires, and OnDestroy removes both.
 */
using System;
using ProtoBuf;
using UnityEngine;

public class EnemyGridItem : MonoBehaviour
{
    /// <summary>
    /// Set only through enemyInfo. Both click handlers and UpdateView read it without a null check.
    /// </summary>
    private ProtoMsg.stEnemyInfo _stEnemyInfo = null;
    GameObject revengeBtn;
    UISprite paopaoSp;
    /// <summary>
    /// Reply to the revenge request, kept so OnHeroUpdate can build the enemy team from its
    /// hero_list.
    /// </summary>
    ProtoMsg.stRetRevengeOffline_SC rvengerInfo;
    /// <summary>
    /// Rows with an index below this get the "dk3" background and the rest get "dk2". With 3, that
    /// means rows 0 to 2.
    /// </summary>
    int showRankBgCount = 3;
    private int _index = 0;

    public EnemyGridItem()
    {
    }

    public static EnemyGridItem GetEnemyGridItem()
    {
        var gameObject = Main.Instance.StartLoadGrid("UI_ENEMY_GRID_ITEM");
        gameObject.AddComponent<EnemyGridItem>();
        return gameObject.GetComponent<EnemyGridItem>();
    }

    public void Awake()
    {
        // Cached because UpdateView greys this button based on the entry's state.
        this.revengeBtn = this.transform.Find("fucouSprite").gameObject;
        UIEventListener.Get(this.transform.Find("huaSprite").gameObject).onClick = OnPaopaoClick;
        UIEventListener.Get(this.revengeBtn).onClick = OnPkClick;
        this.transform.Find("huaSprite/label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("泡泡");
        this.transform.Find("fucouSprite/label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("复仇");
    }

    /// <summary>
    /// Removing both listeners stops a row that is destroyed while waiting for the reply or the
    /// update from being called.
    /// </summary>
    private void OnDestroy()
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetRevengeOffline_SC>(OnRetRevengeOfflineInfo);
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
    }

    void OnPaopaoClick(GameObject obj)
    {
        SingletonInstance<RelationManager>.Instance.RequestRevengePaopao(_stEnemyInfo.charid);
    }

    /// <summary>
    /// The checks run in order, and the first match shows a 1.5-second pop-up and returns. They
    /// are: entry state 1, joined in the money tree activity, hero in a team, and hero dead. The
    /// request is sent only when every check passes.
    /// </summary>
    void OnPkClick(GameObject obj)
    {
        if (_stEnemyInfo.state == 1)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日已复仇该玩家，请明日再来！"), 1.5f);
            return;
        }
        if (MoneyTreeManager.Instance.IsJoiningMoneyTreeActive)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在参加摇钱树活动"), 1.5f);
            return;
        }
        if (PlayerManager.Instance.HeroModel.IsInTeam)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法复仇"), 1.5f);
            return;
        }
        if (PlayerManager.Instance.HeroPlayer.IsDead())
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前处于复活状态，不能复仇！"), 1.5f);
            return;
        }

        ProtoMsg.stReqRevengeOffline_CS cs = new ProtoMsg.stReqRevengeOffline_CS();
        cs.charid = _stEnemyInfo.charid;
        // Only the clicked row waits for the reply and the hero update that follows it.
        ProtoManager.AddMsgListener<ProtoMsg.stRetRevengeOffline_SC>(OnRetRevengeOfflineInfo);
        ProtoManager.Send(cs);
    }

    /// <summary>
    /// Removes itself first so a reply is handled once. Only ret 0 goes on to listen for the hero
    /// update and request it, and any other value ends here.
    /// </summary>
    void OnRetRevengeOfflineInfo(BaseEvent be)
    {
        ProtoManager.RemoveMsgListener<ProtoMsg.stRetRevengeOffline_SC>(OnRetRevengeOfflineInfo);
        rvengerInfo = ((ProtoEvent)be).GetData<ProtoMsg.stRetRevengeOffline_SC>();
        if (rvengerInfo.ret == 0)
        {
            HeroManager.AddEventListener("update", OnHeroUpdate);
            HeroManager.UpdateList();
        }
    }

    /// <summary>
    /// Removes itself, then builds two groups. The player's group is team 1 with auto-fight and the
    /// current battle hero list. The enemy group is built from the saved reply's heroes. Both hero
    /// lists are sorted with AIUtils.SortAIHeroInfo.
    /// </summary>
    void OnHeroUpdate(BaseEvent be)
    {
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        AIGroupInfo  selfGroup;
        AIGroupInfo enemyGroup;
        selfGroup = new AIGroupInfo();
        selfGroup.AutoFight = true;
        selfGroup.TeamID = 1;
        selfGroup.TeamIndex = 1;
        AITeamInfo selfTeam = new AITeamInfo();
        selfTeam.TeamID = 1; // the team id for self is 1
        selfTeam.SelectTeamID = 1;
        selfTeam.SelectHeroIndex = 1;
        selfTeam.Chakra = 0;
        selfTeam.HeroList = HeroManager.GetBattleAIHeroInfoList();
        selfGroup.TeamList.Add(selfTeam);
        // TeamList[0] is selfTeam, so this sorts the list that was just assigned.
        selfGroup.TeamList[0].HeroList.Sort(AIUtils.SortAIHeroInfo);

        enemyGroup = new AIGroupInfo();
        enemyGroup.TeamID = BattleTeamType.ENEMY_TEAM;
        enemyGroup.TeamList.Add(new AITeamInfo());
        enemyGroup.TeamList[0].TeamID = BattleTeamType.ENEMY_TEAM;
        HeroInfo info = null;
        foreach(var h in rvengerInfo.hero_list)
        {
            info = HeroInfo.FromEnemy(h);
            enemyGroup.TeamList[0].HeroList.Add(info.AIHeroInfo);
        }

        enemyGroup.TeamList[0].HeroList.Sort(AIUtils.SortAIHeroInfo);

        // The enemy's charid is stored before the battle starts.
        BattleAIManager.revengeUserId = _stEnemyInfo.charid;

        BattleAIManager.StartContinueBattle(selfGroup, enemyGroup, 999998, 19);
    }

    /// <summary>
    /// Write-only. Each assignment redraws the whole row at once.
    /// </summary>
    public ProtoMsg.stEnemyInfo enemyInfo
    {
        set
        {
            _stEnemyInfo = value;
            UpdateView();
        }
    }

    /// <summary>
    /// Only stored here. It takes effect at the next enemyInfo assignment.
    /// </summary>
    public int Index
    {
        set
        {
            _index = value;
        }
    }

    private void UpdateView()
    {

        // State 1 greys the revenge button, the same value that makes OnPkClick refuse.
        NguiUtil.SetGrey(revengeBtn, _stEnemyInfo.state == 1 );
        this.paopaoSp = CommonUtil.GetComponent<UISprite>(this.transform, "huaSprite");
        // is_send 0 passes false to SetGreyAndBoxCollider, and any other value passes true.
        if (_stEnemyInfo.is_send == 0)
        {
            NguiUtil.SetGreyAndBoxCollider(paopaoSp.gameObject, false);
        }
        else
        {
            NguiUtil.SetGreyAndBoxCollider(paopaoSp.gameObject, true);
        }

        UITexture iconTexture = CommonUtil.GetComponent<UITexture>(this.transform, "iconTexture");
        UILabel nameLabel = CommonUtil.GetComponent<UILabel>(this.transform, "nameLabel");
        UILabel friendlyLabel = CommonUtil.GetComponent<UILabel>(this.transform, "friendlyLabel");
        UILabel offlineLabel = CommonUtil.GetComponent<UILabel>(this.transform, "offlineLabel");
        UILabel levelTxt = CommonUtil.GetComponent<UILabel>(this.transform, "star/levelTxt");
        UISlider hpSliter = CommonUtil.GetComponent<UISlider>(this.transform, "Hp");
        UISprite bgSp = CommonUtil.GetComponent<UISprite>(transform, "bgSprite");
        
        UITexture vipTexture = CommonUtil.GetComponent<UITexture>(this.transform, "vipTexture");
        
        // This is the same badge logic as the delete panel, but here the name sits at x 137
        // without a badge and x 209 with one.
        if (_stEnemyInfo.vip == 0)
        {
            vipTexture.mainTexture = null;
            nameLabel.transform.localPosition = new Vector3(137, -25, 0);
        }
        else
        {
            TextureLoader.Load(
                AssetUtil.GetItemIconUrl(
                    SingletonInstance<ConfigManager>.Instance.vipConfDictionary[_stEnemyInfo.vip].vipIcon),
                    delegate(Texture2D texture) {
                        if (texture != null && vipTexture != null)
                        {
                            vipTexture.mainTexture = texture;
                            nameLabel.transform.localPosition = new Vector3(209, -25, 0);
                        }
                    });

        }
        
        
        if (_index < showRankBgCount)
        {
            bgSp.spriteName = "dk3";
        }
        else
        {
            bgSp.spriteName = "dk2";
        }

        int id = (_stEnemyInfo.career == 1) ? 2000 : 2001;
        LoadIcon(id, iconTexture);
        // Offline enemies get a grey icon.
        iconTexture.Grey = (_stEnemyInfo.online == 0) ? true : false;
        levelTxt.text = _stEnemyInfo.enemy_level.ToString();
        hpSliter.value = (float)_stEnemyInfo.enemy_exp / (float)_stEnemyInfo.enemy_exp_max * 1.0f;
        nameLabel.text = "Lv." + _stEnemyInfo.level + " " + _stEnemyInfo.name;
        friendlyLabel.text = (LanguageXml.GetLanguage("仇恨度："));

        // Offline time is shown in one of three units, each rounded up: minutes under 3600 s,
        // hours under 86400 s, and days otherwise. For example, 90 s gives 2 minutes, 3600 s gives
        // 1 hour, and 86401 s gives 2 days.
        if (_stEnemyInfo.online == 1)
        {
            offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("在线"), Color.green);
        }
        else if (TimeManager.Time - _stEnemyInfo.last_offline < 60 * 60)
        {
            offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling((TimeManager.Time - _stEnemyInfo.last_offline) * 1.0f / 60) + LanguageXml.GetLanguage("分钟"), Color.gray);
        }
        else if (TimeManager.Time - _stEnemyInfo.last_offline < 24 * 60 * 60)
        {
            offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling((TimeManager.Time - _stEnemyInfo.last_offline) * 1.0f / 3600) + LanguageXml.GetLanguage("小时"), Color.gray);
        }
        else
        {
            offlineLabel.text = NguiUtil.GetColorString(LanguageXml.GetLanguage("离线") + Math.Ceiling((TimeManager.Time - _stEnemyInfo.last_offline) * 1.0f / 86400) + LanguageXml.GetLanguage("天"), Color.gray);
        }
    }

    private void LoadIcon(int heroID, UITexture texture)
    {
        string icon_path = AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[heroID].actionResId);
        TextureLoader.Load(icon_path, (Texture2D tex) =>
        {
            if (texture != null)
            {
                texture.mainTexture = tex;
            }
        });
    }
}
