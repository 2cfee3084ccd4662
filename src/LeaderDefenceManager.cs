/*
 * Singleton that moves leader-defence cards between the top panel and the grid cells of the
 * FactionCombatLeaderDefence given to Init. Init must run first, since AddToTop and Pick read
 * MANAGER.TOPPANEL; Pick also records the card as CurrentPick.
 */
using UnityEngine;
using ProtoMsg;

public class LeaderDefenceManager : SingletonInstance<LeaderDefenceManager>
{
    public FactionCombatLeaderDefence MANAGER;
    private FactionCombatLeaderDefencePlayerInfo CurrentPick;

    public void Init(FactionCombatLeaderDefence Manager)
    {
        MANAGER = Manager;
    }

    public void AddToTop(FactionCombatLeaderDefencePlayerInfo target)
    {
        MANAGER.TOPPANEL.Add(target.gameObject);
    }

    public void Switch(FactionCombatLeaderDefencePlayerInfo _NewCard, FactionCombatLeaderDefencePlayerInfo _Current)
    {
        var cell = _NewCard.CURRENTCELL;
    }

    public void Pick(FactionCombatLeaderDefencePlayerInfo target)
    {
        CurrentPick = target;
        MANAGER.TOPPANEL.Add(target.gameObject);
    }

    public void Drop(FactionCombatLeaderDefencePlayerInfo target)
    {
        // A card without a cell is left where it is; otherwise its own cell takes it back.
        if (target.CURRENTCELL != null)
        {
            target.CURRENTCELL.Take(target);
        }
    }

    public void FallBack()
    {

    }

    public FactionCombatLeaderDefencePlayerInfo CreateCard(GameObject BaseGO)
    {
        // Clones the template, attaches a fresh card component and activates the clone, whatever
        // the template's active state.
        var go = (GameObject)GameObject.Instantiate(BaseGO);
        var script = go.AddComponent<FactionCombatLeaderDefencePlayerInfo>();
        go.SetActive(true);        
        return script;
    }
}
