using UnityEngine;
using ProtoMsg;

/// <summary>
/// The phase tabs of the guild battle screen (one child per FactionType, in that order): marks the
/// tab shown and greys the phases the battle has not reached.
/// </summary>
public class FactionTag
{
    private Transform root;

    public FactionTag(Transform root)
    {
        this.root = root;
    }

    public void UpdateTag(FactionType type)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            root.GetChild(i).Find("select").gameObject.SetActive(i == (int)type);
        }
    }

    public void SetGrey(stRetGuildBattle_SC msg)
    {
        // Phases 0..3 are sign-up, preliminaries, second round and finals, as the battle's state counts them (its
        // battle_state is the round's own state); a phase the battle has not reached is grey; the rule tab stays.
        for (int i = 0; i < root.childCount && i <= (int)FactionType.FINALS; i++)
        {
            NguiUtil.SetGrey(root.GetChild(i).gameObject, i > msg.state);
        }
    }
}
