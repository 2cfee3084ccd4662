using System;
using System.Collections.Generic;

/// <summary>
/// The player's heroes. UpdateList asks the server (5001); the list and the equipped
/// reinforcement skill come back in 5002, and changed or new heroes in 5004; each dispatches
/// HeroEvent.UPDATE ("update"). GetList is empty until the first list arrives, and Clear empties it.
/// </summary>
public class HeroManager
{
    static private EventDispatcher _eventDispatcher = new EventDispatcher();

    static private List<HeroInfo> heroList = new List<HeroInfo>();

    static private bool hasListen = false;

    static private int reinforcementSkillID = 0;

    /// <summary>
    /// The reinforcement (援军) skill the player's formation has equipped; a fight casts it.
    /// </summary>
    static public int ReinforcementSkillID
    {
        get { return reinforcementSkillID; }
        set { reinforcementSkillID = value; }
    }

    static public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    static public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    static public void DispathcEvent(BaseEvent evt)
    {
        _eventDispatcher.DispatchEvent(evt);
    }

    static private void Listen()
    {
        if (!hasListen)
        {
            hasListen = true;
            SocketManager.AddCmdListener(5002u, OnCmd_5002);
            SocketManager.AddCmdListener(5004u, OnCmd_5004);
        }
    }

    /// <summary>
    /// Asks the server for the hero list; "update" follows when it arrives.
    /// </summary>
    static public void UpdateList()
    {
        Listen();
        SocketManager.Send(5001u);
    }

    static private void OnCmd_5002(BaseEvent e)
    {
        Cmd_5002 cmd = new Cmd_5002(((SocketEvent)e).Data);
        reinforcementSkillID = cmd.reinforcementSkillID;
        heroList = cmd.heroList;
        heroList.Sort(HeroInfo.SortHeroInfo);
        DispathcEvent(new HeroEvent(HeroEvent.UPDATE, null));
    }

    /// <summary>
    /// Heroes that changed or joined: each replaces the hero of its id, or is added.
    /// </summary>
    static private void OnCmd_5004(BaseEvent e)
    {
        Cmd_5004 cmd = new Cmd_5004(((SocketEvent)e).Data);
        if (heroList == null)
        {
            heroList = new List<HeroInfo>();
        }
        foreach (HeroInfo hero in cmd.heroList)
        {
            int index = heroList.FindIndex(h => h.ID == hero.ID);
            if (index >= 0)
            {
                heroList[index] = hero;
            }
            else
            {
                heroList.Add(hero);
            }
        }
        heroList.Sort(HeroInfo.SortHeroInfo);
        DispathcEvent(new HeroEvent(HeroEvent.UPDATE, null));
    }

    static public List<HeroInfo> GetList()
    {
        return heroList;
    }

    /// <summary>
    /// A hero by its hero table id, or null.
    /// </summary>
    static public HeroInfo GetInfo(int heroID)
    {
        if (heroList != null)
        {
            foreach (HeroInfo hero in heroList)
            {
                if (hero.HeroID == heroID)
                {
                    return hero;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A hero by its server id, or null.
    /// </summary>
    static public HeroInfo GetInfo(ulong id)
    {
        if (heroList != null)
        {
            foreach (HeroInfo hero in heroList)
            {
                if (hero.ID == id)
                {
                    return hero;
                }
            }
        }
        return null;
    }

    static public bool Contains(int heroID)
    {
        return GetInfo(heroID) != null;
    }

    /// <summary>
    /// The heroes placed in the formation (Index above 0) as fighters of a local battle.
    /// </summary>
    static public List<AIHeroInfo> GetBattleAIHeroInfoList()
    {
        List<AIHeroInfo> list = new List<AIHeroInfo>();
        if (heroList != null)
        {
            foreach (HeroInfo hero in heroList)
            {
                if (hero.Index > 0)
                {
                    list.Add(hero.AIHeroInfo);
                }
            }
        }
        return list;
    }

    static public void Clear()
    {
        heroList = new List<HeroInfo>();
    }
}
