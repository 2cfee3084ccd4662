/// <summary>
/// The values are 1–7 and contiguous. GangActiveGrid builds its icon map from them in order.
/// </summary>
public class GangActiveType
{
	public static uint STORE = 1;		// 帮派商城
	public static uint TURN_TABLE = 2;	// 帮派斗蛐蛐
	public static uint SKILL = 3;		// 帮派技能
	public static uint CONVOY = 4;		// 帮派押囚
	public static uint WREST = 5;		// 帮派夺宝
	public static uint TRIAL = 6;		// 帮派试炼
	public static uint WAR = 7;			// 帮派战
}
