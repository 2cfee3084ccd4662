/*
 * Keeps a column of player cards under the Cell2TRoot child and chains them one after another,
 * with the first card placed at 121.5 units along x. Cards are added directly through FirstTake or
 * Taked. Take and Switch instead send a request through the FCDLeaderDefence singleton and finish
 * in a callback. CardOnDeal carries the card being handled from each request to its callback.
 * TakeOff removes a card, passes it to LeaderDefenceManager.AddToTop and rebuilds the chain.
 */
using System.Collections.Generic;
using UnityEngine;

public class FactionCombatLeaderDefenceCell2 : FactionCombatLeaderDefenceCell
{
    private GameObject Cell2TRoot;
    private FactionCombatLeaderDefencePlayerInfo CardOnDeal;
    public UISlider Scroll;
    private UIScrollView SROLLVIEW;
    private List<FactionCombatLeaderDefencePlayerInfo> PLAYERS = new List<FactionCombatLeaderDefencePlayerInfo>();

    private void LateUpdate()
    {
    }

    public override void Awake()
    {
        this.Cell2TRoot = base.transform.Find("Cell2TRoot").gameObject;
        // This is the UIScrollView on the same Cell2TRoot object; TakeOff uses it.
        this.SROLLVIEW = base.transform.Find("Cell2TRoot").gameObject.GetComponent<UIScrollView>();
    }

    public override void Clear()
    {
        this.CardOnDeal = null;
        this.PLAYERS.Clear();
    }

    public override void Close()
    {
        base.gameObject.SetActive(false);
    }

    public override void FirstTake(FactionCombatLeaderDefencePlayerInfo player)
    {
        // The card is reparented here before Push positions it.
        this.CardOnDeal = player;
        this.SetLayer(this.CardOnDeal);
        this.CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Vertical);
        this.CardOnDeal.SCROLLVIEW.enabled = true;
        this.CardOnDeal.CURRENTCELL = this;
        this.Push(this.CardOnDeal);
    }

    public override void Open()
    {
        base.gameObject.SetActive(true);
    }

    private void ApplySwitchOver()
    {
        Debug.Log(this.CardOnDeal.PLAYERDATA.user_name + ",Switch OK");
        // Unlike ApplyTakeOver, this callback does the reparenting itself, leaves SCROLLVIEW as it
        // is, and clears CardOnDeal at the end.
        this.SetLayer(this.CardOnDeal);
        this.Push(this.CardOnDeal);
        this.CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Vertical);
        this.CardOnDeal.CURRENTCELL = this;
        this.CardOnDeal = null;
    }

    private void ApplyTakeOver()
    {
        Debug.Log(this.CardOnDeal.PLAYERDATA.user_name + ",Apply OK");
        this.Push(this.CardOnDeal);
        this.CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Vertical);
        this.CardOnDeal.SCROLLVIEW.enabled = true;
        this.CardOnDeal.CURRENTCELL = this;
    }

    private void ArrageCard()
    {
        // Vector3.right * 243 * 0.5 gives (121.5, 0, 0), the same anchor Push uses for an empty
        // list, so a rebuilt chain lines up with one built by Push.
        Vector3 firstCardPos = (Vector3.right * 243f) * 0.5f;
        for (int i = 0; i < this.PLAYERS.Count; i++)
        {
            if (i == 0)
            {
                this.PLAYERS[i].LocatTo(firstCardPos);
            }
            else
            {
                // Each card links to the one before it, so removing a card closes the gap.
                this.PLAYERS[i].LinkTo(this.PLAYERS[i - 1]);
            }
        }
    }

    public override void Switch(FactionCombatLeaderDefencePlayerInfo player)
    {
        this.CardOnDeal = player;
        // The callback reads CardOnDeal when it runs, so a second Switch or Take sent before the
        // reply makes it act on the newer card.
        SingletonInstance<FCDLeaderDefence>.Instance.RequestFormat(this.CardOnDeal.PLAYERDATA.charid, 0, 0, new FCDLeaderDefence.Message(this.ApplySwitchOver));
    }

    public override void Take(FactionCombatLeaderDefencePlayerInfo NewCard)
    {
        this.CardOnDeal = NewCard;
        this.SetLayer(this.CardOnDeal);
        // The card is reparented now, but it joins PLAYERS only in ApplyTakeOver.
        SingletonInstance<FCDLeaderDefence>.Instance.RequestFormat(this.CardOnDeal.PLAYERDATA.charid, 0, 0, new FCDLeaderDefence.Message(this.ApplyTakeOver));
    }

    public override void Taked(FactionCombatLeaderDefencePlayerInfo player)
    {
        this.CardOnDeal = player;
        this.SetLayer(this.CardOnDeal);
        this.CardOnDeal.Change(FactionCombatLeaderDefencePlayerInfo.DRAGMODE.Vertical);
        this.CardOnDeal.SCROLLVIEW.enabled = true;
        this.CardOnDeal.CURRENTCELL = this;
        this.Push(this.CardOnDeal);
    }

    private void Push(FactionCombatLeaderDefencePlayerInfo Card)
    {
        // With an empty list the card takes the anchor position; otherwise it links to the current
        // last card.
        if (this.PLAYERS.Count == 0)
        {
            Card.LocatTo((Vector3.right * 243f) * 0.5f);
        }
        else
        {
            Card.LinkTo(this.PLAYERS[this.PLAYERS.Count - 1]);
        }
        this.PLAYERS.Add(Card);
    }

    public void Show(bool isShow)
    {
        Debug.Log(base.name + "," + isShow);
        base.gameObject.SetActive(isShow);
    }

    private void SetLayer(FactionCombatLeaderDefencePlayerInfo player)
    {
        // The card is deactivated around the reparenting and then reactivated.
        player.gameObject.SetActive(false);
        player.transform.SetParent(this.Cell2TRoot.transform);
        player.gameObject.SetActive(true);
    }

    public override void TakeOff(FactionCombatLeaderDefencePlayerInfo player)
    {
        this.CardOnDeal = player;
        // If the card is not in PLAYERS, Remove does nothing and the rest of the method still
        // runs.
        this.PLAYERS.Remove(player);
        this.CardOnDeal.SCROLLVIEW.enabled = false;
        SingletonInstance<LeaderDefenceManager>.Instance.AddToTop(player);
        this.ArrageCard();
        this.SROLLVIEW.Press(false);
    }
}
