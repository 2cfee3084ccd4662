/*
 * One of a room's three card slots. FirstTake seats a card with no request. A card dropped on an
 * empty slot, or swapped with this slot's card, goes through FCDLeaderDefence.RequestFormat with
 * this room and cell, and the card moves only when the callback runs. CardOnDeal holds the card
 * under request until then, and CURRENTCARD is the card the slot shows.
 */
using UnityEngine;

//-------------------------------------------------------------
// 2017.3.23
//--------------------------------------------------------------
public class FactionCombatLeaderDefenceCell1 : FactionCombatLeaderDefenceCell
{
    #region FIRSTINPUT

    private BoxCollider Box;
    private FactionCombatLeaderDefencePlayerInfo CURRENTCARD;
    private FactionCombatLeaderDefencePlayerInfo CardOnDeal;

    public override void Awake()
    {
        Box = gameObject.GetComponent<BoxCollider>();
    }

    #endregion

    #region PLACE_AND_TAKE

    /// <summary>
    /// Used at show time, with no request. The card is reparented here and jumps straight to local
    /// (0, 0, -1), gets both-axis dragging, and stops forwarding drags to the scroll view.
    /// </summary>
    public override void FirstTake(FactionCombatLeaderDefencePlayerInfo FirstCard)
    {
        CURRENTCARD = FirstCard;
        CURRENTCARD.Take(this);

        SetLayer(CURRENTCARD);

        CURRENTCARD.DeployTo(Vector3.zero - Vector3.forward);
        CURRENTCARD.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Both);
        CURRENTCARD.SCROLLVIEW.enabled = false;
    }


    /// <summary>
    /// If a card is already shown, the new card takes its place at once and slides in through
    /// LateUpdate, because only TARGETPOSITION is set. If the slot is empty, nothing moves until
    /// RequestFormat calls ApplyTakeOver.
    /// </summary>
    public override void Take(FactionCombatLeaderDefencePlayerInfo NewCard)
    {
        CardOnDeal = NewCard;
        if (CURRENTCARD != null)
        {
            SetLayer(CardOnDeal);
            CardOnDeal.LocatTo(Vector3.zero - Vector3.forward);
            CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Both);
            CardOnDeal.CURRENTCELL = this;
            CURRENTCARD = CardOnDeal;
        }
        else
        {
            SingletonInstance<FCDLeaderDefence>.Instance.RequestFormat(CardOnDeal.PLAYERDATA.charid, ROOMDATA.RoomID, CellID, ApplyTakeOver);
        }
    }

    /// <summary>
    /// Called by SwitchTakeOver on the dragged card's old slot, so the displaced card slides there
    /// without a request of its own.
    /// </summary>
    public override void Taked(FactionCombatLeaderDefencePlayerInfo Card)
    {
        CardOnDeal = Card;

        SetLayer(CardOnDeal);
        CardOnDeal.LocatTo(Vector3.zero - Vector3.forward);
        CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Both);
        CardOnDeal.CURRENTCELL = this;
        CURRENTCARD = CardOnDeal;
    }

    /// <summary>
    /// Reached when a dragged card is released over this slot's card. The request carries the
    /// dragged card's charid with this room and cell.
    /// </summary>
    public override void Switch(FactionCombatLeaderDefencePlayerInfo NewCard)
    {
        Debug.Log(CURRENTCARD.PLAYERDATA.user_name + " Switch " + NewCard.PLAYERDATA.user_name);
        CardOnDeal = NewCard;
        SingletonInstance<FCDLeaderDefence>.Instance.RequestFormat(NewCard.PLAYERDATA.charid, ROOMDATA.RoomID, CellID, SwitchTakeOver);
    }

    public void ApplyTakeOver()
    {
        SetLayer(CardOnDeal);
        CardOnDeal.LocatTo(Vector3.zero - Vector3.forward);
        CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Both);
        CardOnDeal.CURRENTCELL = this;
        CURRENTCARD = CardOnDeal;
    }

    /// <summary>
    /// Order matters: Taked is called while the dragged card's CURRENTCELL still points at its old
    /// slot, which sends this slot's previous card there. Only after that is CURRENTCELL repointed
    /// here, so the two cards trade places.
    /// </summary>
    public void SwitchTakeOver()
    {
        Debug.Log(CardOnDeal.PLAYERDATA.user_name + LanguageXml.GetLanguage(" 申请替换完成"));

        SetLayer(CardOnDeal);
        CardOnDeal.LocatTo(Vector3.zero - Vector3.forward);
        CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Both);

        CardOnDeal.CURRENTCELL.Taked(CURRENTCARD);
        CardOnDeal.CURRENTCELL = this;
        CURRENTCARD = CardOnDeal;
    }


    /// <summary>
    /// Runs when a drag first lifts the card. It empties the card's slot and hands the card to
    /// LeaderDefenceManager.AddToTop. The card keeps its CURRENTCELL, so a release over nothing can
    /// send it back there.
    /// </summary>
    public override void TakeOff(FactionCombatLeaderDefencePlayerInfo player)
    {
        CardOnDeal = null;

        player.CURRENTCELL.Clear();

        SingletonInstance<LeaderDefenceManager>.Instance.AddToTop(player);
    }

    public override void Clear()
    {
        CardOnDeal = null;
        CURRENTCARD = null;
    }

    #endregion

    private void CheckLayer(FactionCombatLeaderDefencePlayerInfo card)
    {
        CURRENTCARD = card;
        CURRENTCARD.gameObject.SetActive(false);
        CURRENTCARD.transform.SetParent(transform);
        CURRENTCARD.gameObject.SetActive(true);
    }

    /// <summary>
    /// SetParent keeps the world position, so the card stays where it was and then eases toward the
    /// local target it is given.
    /// </summary>
    private void SetLayer(FactionCombatLeaderDefencePlayerInfo card)
    {
        card.gameObject.SetActive(false);
        card.transform.SetParent(transform);
        card.gameObject.SetActive(true);
    }

    /// <summary>
    /// Box can be null when the slot has no BoxCollider. The seated card's collider is switched
    /// too, so it cannot be dragged while locked.
    /// </summary>
    public void Lock(bool isLock)
    {
        if (null != Box)
        {
            Box.enabled = !isLock;
        }

        if (null != CURRENTCARD)
        {
            CURRENTCARD.Lock(isLock);
        }
    }
}
