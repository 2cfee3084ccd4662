using System;
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// The player's reinforcement (援军) skills. UpdateList asks the server (stReqCompSkillList_CS);
/// stRetCompSkillList_SC replaces the list and dispatches "update". Single changes come in
/// stRefCompSkill_SC and stReqEquipCompSkill_CSC, whose listeners edit GetList() in place.
/// </summary>
public class ReinforcementManager
{
    static private EventDispatcher _eventDispatcher = new EventDispatcher();

    static private List<stCompSkillMsg> skillList = new List<stCompSkillMsg>();

    static private bool hasListen = false;

    static public void AddEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.AddEventListener(type, listener);
    }

    static public void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        _eventDispatcher.RemoveEventListener(type, listener);
    }

    static public void UpdateList()
    {
        if (!hasListen)
        {
            hasListen = true;
            ProtoManager.AddMsgListener<stRetCompSkillList_SC>(OnRetCompSkillList);
        }
        ProtoManager.Send(new stReqCompSkillList_CS());
    }

    static private void OnRetCompSkillList(BaseEvent e)
    {
        stRetCompSkillList_SC data = ((ProtoEvent)e).GetData<stRetCompSkillList_SC>();
        skillList.Clear();
        skillList.AddRange(data.skills);
        _eventDispatcher.DispatchEvent(new BaseEvent("update"));
    }

    static public List<stCompSkillMsg> GetList()
    {
        return skillList;
    }

    /// <summary>
    /// A reinforcement skill the player has, by skill id, or null.
    /// </summary>
    static public stCompSkillMsg GetInfo(int skillID)
    {
        foreach (stCompSkillMsg msg in skillList)
        {
            if (msg.skillid == (uint)skillID)
            {
                return msg;
            }
        }
        return null;
    }

    static public void Clear()
    {
        skillList.Clear();
    }
}
