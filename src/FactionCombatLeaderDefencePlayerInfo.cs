/*
 * Shows one defending player as a card that can be dragged between slots. Insert fills in the name
 * and power and picks a background that marks the local player. While the card is Normal,
 * LateUpdate eases its localPosition toward TARGETPOSITION. A drag further than 100 by GetOffset
 * switches it to Float, lifts it out of its slot, and eases its world position after the pointer.
 * On release a raycast finds the target: a slot gets Take, another card's slot gets Switch, and
 * anything else, or nothing, sends the card back through its own slot's Take.
 */
using UnityEngine;

//-------------------------------------------------------------
// 2017.3.28
//--------------------------------------------------------------
public class FactionCombatLeaderDefencePlayerInfo : MonoBehaviour
{
    public enum PickType
    {
        Vertical,
        Horizental,
        Both
    };

    public enum DRAGMODE
    {
        None,
        Vertical,
        Horizental,
        Both
    };

    public enum State
    {
        Normal,
        Float
    }

    public int NumID = -1;

    #region RUNTIMEDATA

    /// <summary>
    /// 99999999 marks a card with no player inserted; LateUpdate leaves such a card still while it
    /// is Normal.
    /// </summary>
    public ulong PlayerID = 99999999;
    public State state;
    /// <summary>
    /// SmoothDamp velocity shared by both easing branches, so speed carries over when the state
    /// flips.
    /// </summary>
    private Vector3 V = Vector3.zero;
    public ProtoMsg.stRoomUserInfo PLAYERDATA;

    public FactionCombatLeaderDefenceCell CURRENTCELL;

    #region MOVE

    public Vector3 TARGETPOSITION;
    public Vector3 FOLLOWPOSITION;

    #endregion

    //-----RUNTIMETRIGGER

    private bool NORMAL;
    private bool LIVE;
    private float OFFSET;

    #endregion

    #region COMPONENT

    public UIDragScrollView SCROLLVIEW;
    private BoxCollider Box;
    private UILabel PlayerName;
    private UILabel PlayerPower;
    private UISprite Background;
    private RaycastHit hit;

    #endregion

    #region ANCHOR

    private void Awake()
    {
        CURRENTCELL = null;

        Box = gameObject.GetComponent<BoxCollider>();
        SCROLLVIEW = gameObject.GetComponent<UIDragScrollView>();
        PlayerName = transform.Find("PlayerName").gameObject.GetComponent<UILabel>();
        PlayerPower = transform.Find("PlayerPower").gameObject.GetComponent<UILabel>();
        Background = gameObject.GetComponent<UISprite>();
    }

    private void LateUpdate()
    {
        if (PlayerID != 99999999 && state == State.Normal)
        {
            // The smooth times of 0.1 here and 0.05 below make a floating card follow the pointer
            // faster than a seated card settles.
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, TARGETPOSITION, ref V, 0.1f);
        }

        if (state == State.Float)
        {
            transform.position = Vector3.SmoothDamp(transform.position, FOLLOWPOSITION, ref V, 0.05f);
        }
    }

    /// <summary>
    /// Also called again by Refresh on an existing card. For example, a charid equal to
    /// Global.ActorInfo.UserID gets the zw2 background and every other player gets zw.
    /// </summary>
    public void Insert(ProtoMsg.stRoomUserInfo _PlayerData)
    {
        PLAYERDATA = _PlayerData;

        PlayerID = PLAYERDATA.charid;

        PlayerName.text = PLAYERDATA.user_name;

        PlayerPower.text = LanguageXml.GetLanguage("战力: ") + PLAYERDATA.ft;

        if (Global.ActorInfo.UserID == _PlayerData.charid)
        {
            Background.spriteName = "zw2";
        }
        else
        {
            Background.spriteName = "zw";
        }
    }

    /// <summary>
    /// Unlike LocatTo, this also jumps there at once instead of easing.
    /// </summary>
    public void DeployTo(Vector3 local)
    {
        TARGETPOSITION = local;
        transform.localPosition = TARGETPOSITION;
    }

    public void LocatTo(Vector3 LocalPosition)
    {
        TARGETPOSITION = LocalPosition;
    }

    public void LinkTo(FactionCombatLeaderDefencePlayerInfo target)
    {
        // Targets 243 to the right of the other card's target; SetTo does the same and jumps,
        // while Link offsets from this card's current position.
        TARGETPOSITION = target.TARGETPOSITION + (Vector3.right * 243);
    }

    public void SetTo(FactionCombatLeaderDefencePlayerInfo target)
    {
        TARGETPOSITION = target.TARGETPOSITION + (Vector3.right * 243);
        transform.localPosition = TARGETPOSITION;
    }

    public void Link(FactionCombatLeaderDefencePlayerInfo target)
    {
        TARGETPOSITION = transform.localPosition + (Vector3.right * 243);
    }

    /// <summary>
    /// A release does nothing unless the drag reached Float. The ray uses the UI camera's clip
    /// range and event mask, and because OnDrag switched this card's collider off, it hits whatever
    /// lies under the card.
    /// </summary>
    private void OnPress(bool pressed)
    {
        if (pressed)
        {
            OFFSET = 0;
        }
        else
        {
            if (state == State.Float)
            {
                OFFSET = 0;

                var touch = CurrentMOT();

                var maxDistance = UICamera.mainCamera.farClipPlane - UICamera.mainCamera.nearClipPlane;

                var eventMask = UICamera.currentCamera.cullingMask & (int) UICamera.current.eventReceiverMask;

                var mRay = UICamera.currentCamera.ScreenPointToRay((Vector2) touch.pos);

                if (Physics.Raycast(mRay, out hit, maxDistance, eventMask))
                {
                    var Cell = hit.collider.GetComponent<FactionCombatLeaderDefenceCell>();

                    if (Cell != null)
                    {
                        Cell.Take(this);
                    }
                    else
                    {
                        var p = hit.collider.GetComponent<FactionCombatLeaderDefencePlayerInfo>();

                        if (p != null)
                        {
                            p.CURRENTCELL.Switch(this);
                        }
                        else
                        {
                            CURRENTCELL.Take(this);
                        }
                    }
                }
                else
                {
                    CURRENTCELL.Take(this);
                }
            }


            Box.enabled = true;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        var CurrentTouch = CurrentMOT();

        FOLLOWPOSITION = UICamera.mainCamera.ScreenToWorldPoint(CurrentTouch.pos);

        OFFSET = GetOffset(transform.position, FOLLOWPOSITION);

        // Keeps this card out of its own release raycast; OnPress switches the collider back on.
        Box.enabled = false;

        // The lift happens only the first time the distance passes 100 while Normal; Change sets
        // the state back to Normal once the card is seated.
        if (OFFSET > 100)
        {
            if (state == State.Normal)
            {
                state = State.Float;
                CURRENTCELL.TakeOff(this);
            }
        }
    }

    public void FallBack()
    {
    }

    public void Confirm(FactionCombatLeaderDefenceCell _Cell)
    {
        CURRENTCELL = _Cell;
    }

    public void Take(FactionCombatLeaderDefenceCell _Cell)
    {
        CURRENTCELL = _Cell;
    }

    #endregion

    /// <summary>
    /// Reads only touch 0 or mouse button 0; any other control scheme yields null.
    /// </summary>
    private UICamera.MouseOrTouch CurrentMOT()
    {
        switch (UICamera.currentScheme)
        {
            case UICamera.ControlScheme.Touch:
                return UICamera.GetTouch(0);
            case UICamera.ControlScheme.Mouse:
                return UICamera.GetMouse(0);
        }

        return null;
    }

    #region EXCITE

    private DRAGMODE CurrentDragMode;

    /// <summary>
    /// Also returns the card to Normal, which ends floating and resumes easing to TARGETPOSITION.
    /// </summary>
    public void Change(DRAGMODE mode)
    {
        CurrentDragMode = mode;
        state = State.Normal;
    }

    /// <summary>
    /// Vertical compares y only and Both compares x and y, so z is ignored in those modes;
    /// Horizental (which logs) and None measure full 3D distance. Example in Both: from (0,0,5) to
    /// (60,80,0) gives 100, which does not exceed the lift threshold.
    /// </summary>
    private float GetOffset(Vector3 from, Vector3 to)
    {
        switch (CurrentDragMode)
        {
            case DRAGMODE.Horizental:
                Debug.Log(LanguageXml.GetLanguage("暂无定义"));
                break;
            case DRAGMODE.Vertical:
                from.Set(0, from.y, 0);
                to.Set(0, to.y, 0);
                break;
            case DRAGMODE.Both:
                from.Set(from.x, from.y, 0);
                to.Set(to.x, to.y, 0);
                break;
        }

        return Vector3.Distance(from, to);
    }

    #endregion

    public void Lock(bool isLock)
    {
        Box.enabled = !isLock;
    }
}
