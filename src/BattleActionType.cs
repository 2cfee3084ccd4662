/// <summary>
/// Steps of a battle round (BattleActionInfo.ActionType), as the battle AI produces them one after
/// another, and the states of a server-run (PVP) round.
/// </summary>
public class BattleActionType
{
    public const int ROUND_START = 1;    // heroes come in
    public const int BUFF_ATTACK = 2;    // buffs hit and revive
    public const int BUFF_SYNC = 3;      // buff states are synced
    public const int PASSIVE_SKILL = 4;
    public const int CLICK_SKILL = 5;    // unique skills
    public const int CAST_SKILL = 6;     // normal skills
    public const int ROUND_CURE = 7;     // round end
    public const int BATTLE_END = 8;
    public const int PURSUE_SKILL = 9;

    // Server-run battles
    public const int SYNC = CLICK_SKILL;
    public const int GO_ON = ROUND_START;
    public const int OVER = BATTLE_END;

    // Round state (fstate) of a server battle packet, the step that plays it
    public const uint NONE = 0;
    public const uint ROUND = 4;         // PASSIVE_SKILL
    public const uint HAND_IN = 6;       // CAST_SKILL
    public const uint CHANGE_ROUND = 9;  // PURSUE_SKILL
}
