/*
 * Pop-up of actions for a tapped player, whose id arrives in this.data as a ulong. OnShow hides
 * the background and buttons and plays an opening particle; once the particle loads, it sends a
 * profile request and fades in the background and then the buttons. The profile reply fills the
 * head icon, the summed fighting power and heroInfo, which the private-chat voice handler reads. A
 * press that hits none of the registered colliders closes the panel, and the pk action closes it
 * too.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

/// <summary>
/// 玩家操作面板（点击玩家后）
/// </summary>
public class PlayerHandlePanel : AppModule
{
    private GameObject bgGo;
    private UILabel fightingTxt;
    private UITexture headTexture;
    private List<GameObject> btnList;
    /// <summary>
    /// Colliders that count as inside the panel for Update's close-on-outside-press test: the
    /// background and the pk, invite, look-info and add-friend buttons.
    /// </summary>
    private List<BoxCollider> bcList;
    private NguiParticle showParticle;
    private stViewHeroInfo heroInfo;

    protected override void OnAwake()
    {
        this.isNeedCache = true;

        this.bgGo = transform.Find("bg").gameObject;
        this.headTexture = transform.Find("bg/headTexture").gameObject.GetComponent<UITexture>();
        this.fightingTxt = transform.Find("bg/fightingTxt").gameObject.GetComponent<UILabel>();

        bcList = new List<BoxCollider>();
        bcList.Add(transform.Find("bg").gameObject.GetComponent<BoxCollider>());
        this.btnList = new List<GameObject>();
        
        GameObject btn = transform.Find("btn/pkBtn").gameObject;
        UIEventListener.Get(btn).onClick = this.OnPk;
        bcList.Add(btn.GetComponent<BoxCollider>());
        this.btnList.Add(btn);

        btn = transform.Find("btn/inviteTeamBtn").gameObject;
        UIEventListener.Get(btn).onClick = this.OnInviteTeam;
        bcList.Add(btn.GetComponent<BoxCollider>());
        this.btnList.Add(btn);
        // The invite button stays in both lists but is hidden; its handler only reports the
        // feature as not open.
        btn.gameObject.SetActive(false);
        
        btn = transform.Find("btn/lookInfoBtn").gameObject;
        UIEventListener.Get(btn).onClick = this.OnLookInfo;
        bcList.Add(btn.GetComponent<BoxCollider>());
        this.btnList.Add(btn);
        
        btn = transform.Find("btn/addFriendBtn").gameObject;
        UIEventListener.Get(btn).onClick = this.OnAddFriend;
        bcList.Add(btn.GetComponent<BoxCollider>());
        this.btnList.Add(btn);

        btn = transform.Find("btn/privateChatBtn").gameObject;
        // The private-chat button is driven by the voice controller instead of an onClick handler,
        // and it is added to btnList only.
        VoiceManager.Instance.AddVoiceController(btn, this.OnRecord);
        this.btnList.Add(btn);

        base.OnAwake();
    }

    protected override void OnShow()
    {
        // Duration 0 makes everything transparent at once, so the fade-in starts from nothing.
        TweenAlpha.Begin(this.bgGo, 0, 0);
        foreach (GameObject btn in this.btnList)
        {
            TweenAlpha.Begin(btn, 0, 0);
        }

        ProtoManager.AddMsgListener<stRetViewUserProfile_SC>(OnstRetViewUserProfileSC);

        stReqViewUserProfile_CS msg = new stReqViewUserProfile_CS();
        msg.vcharid = (ulong)this.data;

        // The load callback sends the profile request and starts the fades; ShowBtn runs 0.3
        // later, matching the length of the background fade.
        this.showParticle = NguiParticle.GetParticle(10001235, Onfinish,delegate(GameObject go) {
            ProtoManager.Send<stReqViewUserProfile_CS>(msg);
            TweenAlpha.Begin(this.bgGo, 0.3f, 1);
            SetTimeout.Start(this.ShowBtn, 0.3f);
        });
        showParticle.transform.parent = this.transform;
        showParticle.transform.localPosition = Vector3.zero;
        NguiUtil.BringToTop(this.gameObject, showParticle.gameObject);

        base.OnShow();
    }

    protected override void OnHide()
    {
        PlayerManager.Instance.ClearTrackingTarget();
        base.OnHide();
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
            // Every NGUI-layer hit under the pointer is checked, not just the nearest; any hit on
            // a registered collider keeps the panel open, otherwise it hides.
            RaycastHit[] hitArr = Physics.RaycastAll(ray, float.PositiveInfinity, LayerMask.GetMask("NGUI"));
            foreach (RaycastHit hit in hitArr)
            {
                foreach (BoxCollider bc in bcList)
                {
                    if (hit.collider == bc)
                    {
                        return;
                    }
                }
            }
            this.Hide();
        }
    }

    private void ShowBtn()
    {
        // Five matches the buttons added to btnList in OnAwake; fade durations grow with the
        // index: 0, 0.2, 0.4, 0.6, 0.8.
        for (int i = 0; i < 5; i++)
        {
            TweenAlpha.Begin(this.btnList[i], i * 0.2f, 1);
        }
    }

    private void Onfinish()
    {
        // Destroys the particle when it finishes, unless the panel is already hidden.
        if (!this.IsHide && this.showParticle != null)
        {
            GameObject.Destroy(this.showParticle.gameObject);
        }
    }

    private void OnstRetViewUserProfileSC(BaseEvent be)
    {
        // One-shot listener, removed even when the reply arrives after the panel has closed.
        ProtoManager.RemoveMsgListener<stRetViewUserProfile_SC>(OnstRetViewUserProfileSC);
        if (!this.IsHide)
        {
            ProtoEvent e = be as ProtoEvent;
            List<stViewHeroInfo> heros = e.GetData<stRetViewUserProfile_SC>().heros;
            uint fightingTotal = 0;
            foreach (stViewHeroInfo hero in heros)
            {
                // Fighting power is summed over every returned hero; only a hero that
                // Global.IsPlayer accepts becomes heroInfo and supplies the head icon.
                fightingTotal += hero.fpoint;
                if (Global.IsPlayer((int)hero.baseid))
                {
                    this.heroInfo = hero;

                    TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[(int)this.heroInfo.baseid].actionResId), this.OnLoadComplete);
                }
            }

            this.fightingTxt.text = fightingTotal.ToString();
        }
    }

    private void OnLoadComplete(Texture2D texture)
    {
        this.headTexture.mainTexture = texture;
    }

    /// <summary>
    /// 切磋
    /// </summary>
    /// <param name="go"></param>
    private void OnPk(GameObject go)
    {
        // Checks run in order: player gone, ProcessType 9, then online state; only an online
        // player gets the pk request, and the panel closes in every case.
        Role role = PlayerManager.Instance.GetPlayerBy((ulong)this.data);
        if (role == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("玩家已离开，无法切磋！"), 1.5f);
        }
        else if (SceneManager.Instance.ProcessType == 9)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("处于东瀛入侵活动中，不能进行切磋操作！"), 2);
        }
        else if (role.Info.Online == 1)
        {
            NotifyManager.Instance.ReqPkSomeone((ulong)this.data);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("发起成功，等待对方应答！"), 2);
        }
        this.Hide();
    }

    /// <summary>
    /// 查看信息
    /// </summary>
    /// <param name="go"></param>
    private void OnLookInfo(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData((ulong)this.data));
    }


    private void OnInviteTeam(GameObject go)
    {
        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("暂未开放，敬请期待！"), 1.5f);
    }

    /// <summary>
    /// 加为好友
    /// </summary>
    /// <param name="go"></param>
    private void OnAddFriend(GameObject go)
    {
        // Friend request: command 40004 with the target id and 0.
        SocketManager.Send(40004u, (ulong)this.data, 0);
    }

    private void OnRecord(SingleVoiceModel voice, GameObject obj)
    {
        ByteArray byteArray = new ByteArray();
        // The chat text is VOICE_TAG, the voice id, "||" and its time; id 7 with time 3 gives
        // VOICE_TAG + "7||3".
        string str = VoiceManager.VOICE_TAG + voice.id + "||" + voice.time;
        byteArray.WriteUTFBytes(str, 101);
        RelationInfo rInfo = new RelationInfo(null);
        rInfo.UserID = (ulong)this.data;
        // Name, level and avatar come from heroInfo, which the profile reply sets.
        rInfo.UserName = this.heroInfo.name;
        rInfo.Level = (int)this.heroInfo.level;
        rInfo.AvatarID = (int)this.heroInfo.baseid;
        PrivateChatManager.Instance.ChatWithUser(rInfo, str);
    }
}
