/// <summary>
/// Named integer codes for character actions such as idle, jump, walk, die, being hit and fight
/// start.
/// </summary>
public class ActionEnumType : UnityEngine.MonoBehaviour {
    public const int scene_idle = 101;
    public const int fight_idle = 102;
    public const int jump = 201;
    public const int walk = 301;
    public const int walk2 = 303;
    public const int idle2 = 401;
    public const int die = 501;
    public const int outAction = 701;
    public const int ready = 901;
    public const int beAttack = 601;
    public const int jumpUp = 804;
    /// <summary>
    /// jumpLoop uses 304, inside the walk range, while jumpUp and jumpDown use 804 and 805.
    /// </summary>
    public const int jumpLoop = 304;
    public const int jumpDown = 805;
    public const int startFight = 907;
}
