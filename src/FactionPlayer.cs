/*
 * Drives one roster slot that shows one of three child objects: "Player" for an occupied slot,
 * "NullPlayer" for an empty one, or "pingbi". SetState makes sure only one of them is active at a
 * time. Init gives the slot its group and user before UpdatePlayerInro or UpdatePingBi decide
 * which object to show. Dragging shares static state on FactionBattleManager: onPress clones the
 * portrait into primary.dragObject and records ChioseId. OnDrag moves the clone, onDragOver
 * records the hovered slot in primary.onDargOver, and the release path, RemoveObject, sends the
 * move request and resets ChioseId to 0.
 */
using UnityEngine;

public class FactionPlayer : MonoBehaviour
{
    public int offsetX = 570;
    public int offsetY = -300;

    private Transform player;
    private Transform null_Player;
    private Transform pingbi;

    private UISprite tiren;
    private UISprite battleState;
    private UISprite sprite_Player;
    private UILabel playerName;
    private UISprite sprite_JianTou;

    /// <summary>
    /// Set on press and cleared in RemoveObject, so OnDrag only moves the clone while this slot
    /// started the drag.
    /// </summary>
    private bool isDrag = false;
    private Vector3 currentPos;

    private int groupId;
    /// <summary>
    /// The state object that SetState last activated. It stays null after Awake, so the first
    /// SetState call only activates its target.
    /// </summary>
    private GameObject currentState;

    private ulong userId;
    private bool isChiose = false;

    #region 属性
    public int GroupId
    {
        get { return groupId; }
        set { groupId = value; }
    }

    public ulong UserId
    {
        get { return userId; }
        set { userId = value; }
    }

    #endregion

    void Awake()
    {
        player = transform.Find("Player");
        null_Player = transform.Find("NullPlayer");
        pingbi = transform.Find("pingbi");
        tiren = CommonUtil.GetComponent<UISprite>(transform, "Player/button_Tren");
        battleState = CommonUtil.GetComponent<UISprite>(transform, "Player/Sprite-state");
        sprite_Player = CommonUtil.GetComponent<UISprite>(transform, "Player/Sprite");
        playerName = CommonUtil.GetComponent<UILabel>(transform, "Player/Label_Name");
        sprite_JianTou = CommonUtil.GetComponent<UISprite>(transform, "Sprite-chioseKuang");
        
        // Both sprites route clicks here, but press and drag are wired only on the occupied
        // sprite. Any slot can be a drop target, but only an occupied one can start a drag.
        UIEventListener.Get(transform.Find("Player/Sprite").gameObject).onClick = PlayPanelClick;
        
        UIEventListener.Get(transform.Find("NullPlayer/Sprite").gameObject).onClick = PlayPanelClick;
        UIEventListener.Get(transform.Find("Player/button_Tren").gameObject).onClick = RemovePlayerClick;
        UIEventListener.Get(transform.Find("Player/Sprite").gameObject).onDrag = OnDrag;
        UIEventListener.Get(transform.Find("Player/Sprite").gameObject).onPress = onPress;
        UIEventListener.Get(transform.Find("NullPlayer/Sprite").gameObject).onDragOver = onDragOver;
        UIEventListener.Get(transform.Find("Player/Sprite").gameObject).onDragOver = onDragOver;
        UIEventListener.Get(transform.Find("NullPlayer/Sprite").gameObject).onDragOut = onDragOut;
        UIEventListener.Get(transform.Find("Player/Sprite").gameObject).onDragOut = onDragOut;

        // All state objects start hidden and the tiren button disabled, so nothing shows until an
        // update method picks a state.
        null_Player.gameObject.SetActive(false);
        pingbi.gameObject.SetActive(false);
        SetChioseKuang(false);
        BattleState(false);
        LiKai(false);

        player.gameObject.SetActive(false);
        tiren.enabled = false;
    }
    /// <summary>
    /// Only the highlight is cleared here. primary.onDargOver keeps the last slot hovered, and
    /// RemoveObject uses that slot.
    /// </summary>
    void onDragOut(GameObject go)
    {
        if (FactionBattleManager.ChioseId != userId && FactionBattleManager.mgr.edit_state == 1)
        {
            SetChioseKuang(false);   
        }

    }
    void onDragOver(GameObject go)
    {
        // Hovering over the dragged player's own slot neither records a target nor highlights it.
        if (FactionBattleManager.ChioseId != userId && FactionBattleManager.mgr.edit_state == 1)
        {
            FactionBattleManager.primary.onDargOver = gameObject;
            //选中框
            if (FactionBattleManager.ChioseId != 0)
            {
                SetChioseKuang(true);
            }
        }
    }
    /// <summary>
    /// 长按头像，拖动头像，从一个组到另一个组
    /// </summary>
    /// <param name="go"></param>
    /// <param name="state"></param>
    void onPress(GameObject go,bool state)
    {
        // Only the user stored in FactionBattleManager.UserId can drag, and only in edit state 1.
        if (FactionBattleManager.mgr.edit_state == 1 && FactionBattleManager.UserId == Global.ActorInfo.UserID)
        { 
            if (state)
            {
                isDrag = true;
                FactionBattleManager.ChioseId = userId;
                FactionBattleManager.ChioseIdGroup = groupId;
                // The clone copies the whole Player subtree and gets the same parent as the slot,
                // so it is drawn in the same panel.
                FactionBattleManager.primary.dragObject = Instantiate(transform.Find("Player").gameObject) as GameObject;
                FactionBattleManager.primary.dragObject.transform.parent = transform.parent;
                // With its colliders off, the clone under the pointer does not take the hover
                // events that onDragOver relies on.
                foreach (Collider item in FactionBattleManager.primary.dragObject.GetComponentsInChildren<Collider>())
                {
                    item.enabled = false;
                }
                foreach (UILabel item in FactionBattleManager.primary.dragObject.GetComponentsInChildren<UILabel>())
                {
                    // Adding 100 to each depth draws the clone above the roster; for example,
                    // depth 5 becomes 105.
                    item.depth += 100;
                }
                foreach (UISprite item in FactionBattleManager.primary.dragObject.GetComponentsInChildren<UISprite>())
				{
					item.depth += 100;
				}
            }
            else
            {
                RemoveObject();
            }
        }
    }
    public void RemoveObject()
    {
        isDrag = false;
        // The clone is destroyed before the target is checked, so a release with no recorded
        // target just cancels the drag.
        Destroy(FactionBattleManager.primary.dragObject);
        if (FactionBattleManager.primary.onDargOver != null)
        {
            // Dropping a player onto their own slot sends nothing. Dropping onto an empty slot,
            // whose UserId is 0, always sends the position edit.
            if (FactionBattleManager.ChioseId != FactionBattleManager.primary.onDargOver.GetComponent<FactionPlayer>().UserId)
            {
                FactionBattleManager.Instance.stRetGBEditPos_CS(FactionBattleManager.primary.onDargOver);
            }
            FactionBattleManager.primary.onDargOver.GetComponent<FactionPlayer>().SetChioseKuang(false);
        }
        FactionBattleManager.ChioseId = 0;
    }
    void OnDrag(GameObject go, Vector2 delta)
    {
        if (isDrag)
        {
            Vector3 screen_pos = Input.mousePosition;
            // Converts the mouse position through the camera found in the slot's parents. The
            // local offset then shifts the clone from the pointer; for example, local (400, 200)
            // becomes (100, 290) with z set to 0.
            FactionBattleManager.primary.dragObject.transform.position = go.GetComponentInParent<Camera>().ScreenToWorldPoint(screen_pos);
            FactionBattleManager.primary.dragObject.transform.localPosition = new Vector3(FactionBattleManager.primary.dragObject.transform.localPosition.x - 300f, FactionBattleManager.primary.dragObject.transform.localPosition.y + 90f, 0);
        }
    }

    /// <summary>
    /// 领主踢人
    /// </summary>
    /// <param name="go"></param>
    void RemovePlayerClick(GameObject go)
    {
        if (FactionBattleManager.mgr.edit_state == 1 && FactionBattleManager.UserId == Global.ActorInfo.UserID)
        {
			// Checked before the roster lookup, so kicking oneself is refused even when no info
			// exists.
			if (Global.ActorInfo.UserID == userId)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能将自己踢出去"), 1.5f);
				return;
			}

            ProtoMsg.stGPreBUserInfo info = FactionBattleManager.Instance.GetStGPreBUserInfo(userId);
            if (info == null)
            {
                return;
            }
            // A lower or equal GuildJob number than the target's position is refused. With
            // GuildJob 3, a position-3 member is refused and a position-2 member can be kicked.
            if ((int)Global.ActorInfo.GuildJob <= info.position)
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能踢比自己高或相同的职位"), 1.5f);
                return;
            }            
            FactionBattleManager.Instance.stReqGBEditKick_CS(gameObject);
        }
    }

    /// <summary>
    /// 初始化（创建对应筹码时，初始话筹码基本属性）
    /// </summary>
    /// <param name="group"></param>
    /// <param name="userId"></param>
    public void Init(int group, ulong userId)
    {
        this.groupId = group;
        this.userId = userId;
    }

    /// <summary>
    /// 点击玩家头像
    /// </summary>
    /// <param name="go"></param>
    void PlayPanelClick(GameObject go)
    {
        if (FactionBattleManager.mgr.edit_state == 1)
        {
            // In edit state the editing user gets no action from a click; the move happens by
            // dragging.
            if (FactionBattleManager.UserId == Global.ActorInfo.UserID)
            {
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前首领正在布阵,无法移动"), 1.5f);
            }
        }
        else
        {
            // Outside edit state, an occupied slot opens that player's info. An empty slot sends a
            // change-position request for this slot.
            if (userId != 0)
            {
                ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(userId, 0), false, false,true);
            }
            else
            {
                FactionBattleManager.Instance.stRetGBChangePos_CS(gameObject);                
            }
        }
    }

    #region 公开方法

    public void UpdatePingBi()
    {
        // When pb_state is 1, only viewers with GuildJob below 2 switch to pingbi, and never on
        // their own slot. Everyone else keeps whatever object was shown before.
        if (FactionBattleManager.mgr.pb_state == 1)
        {
            //领主和副领主能看
            if ((int)Global.ActorInfo.GuildJob < 2)
            {
                //领主看不到自己的
                if (Global.ActorInfo.UserID == userId)
                {
                    return;                
                }
                SetState(pingbi.gameObject);
            }                
        }
        else
        {
            if (userId != 0)
            {
                SetState(player.gameObject);
            }
            else
            {
                SetState(null_Player.gameObject);
            }
        }
    }

    void SetState(GameObject obj)
    {
        // Repeated calls with the active object do nothing, and switching hides the previous
        // object first.
        if (currentState == obj)
        {
            return;
        }

        if (currentState != null)
        {
            currentState.SetActive(false);
        }

        currentState = obj;
        obj.SetActive(true);
    }

    public void UpdateBianJi()
    {
        // The kick button shows only in edit state, for the editing user, when their GuildJob is 2
        // or more.
        if (FactionBattleManager.mgr.edit_state == 1 && (int)Global.ActorInfo.GuildJob >= 2 && FactionBattleManager.UserId == Global.ActorInfo.UserID)
        {
            tiren.enabled = true;
        }
        else
        {
            tiren.enabled = false;
        }
    }

    public void BattleState(bool isTrue)
    {
        battleState.enabled = isTrue;
    }

    public void LiKai(bool isTrue)
    {
        // LiKai greys out the portrait sprite rather than hiding it.
        NguiUtil.SetGrey(sprite_Player.gameObject, isTrue);
    }

    public void UpdatePlayerInro()
    {
        if (userId != 0)
        {
            // This local shadows the player field, which is why the field is reached through
            // this.player further down.
            ProtoMsg.stGPreBUserInfo player = FactionBattleManager.Instance.GetStGPreBUserInfo(userId);

            if (player != null)
            {
                playerName.text = player.name;
                // Neither flag is reset to false here, so a shown state or grey portrait stays
                // until BattleState(false) or LiKai(false) is called. An online player gets
                // battleState, and an offline one is greyed.
                if (FactionBattleManager.mgr.battle_state == 1)
                {
                    if (player.online == 1)
                    {
                        BattleState(true);
                    }
                    else
                    {
                        LiKai(true);
                    }
                }
            }
            // The occupied object is shown even when the lookup fails, keeping whatever name was
            // set before.
            SetState(this.player.gameObject);
        }
        else
        {
            SetState(null_Player.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Called with false on drag-out and on release, and with true only while a drag hovers over
    /// another slot.
    /// </summary>
    public void SetChioseKuang(bool isTrue)
    {
        //选中框
        sprite_JianTou.enabled = isTrue;
    }
}
