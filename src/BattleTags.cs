/// <summary>
/// String names for battle camera paths, the attacker and target roles, the entry and exit
/// positions and the big-skill parent, kept in one place so every lookup by name uses the same
/// spelling.
/// </summary>
public class BattleTags {
	/** 摄像机路径 */
	public const string CameraPath = "CameraPath";
	/** 摄像机路径1 */
	public const string CameraPath1 = "CameraPath1";
	/** 摄像机路径2 */
	public const string CameraPath2 = "CameraPath2";
	/** 摄像机路径3 */
	public const string CameraPath3 = "CameraPath3";
	/** 摄像机路径4 */
	public const string CameraPath4 = "CameraPath4";
	/** 摄像机路径5 */
	public const string CameraPath5 = "CameraPath5";
	/** 摄像机路径6 */
	public const string CameraPath6 = "CameraPath6";
	/** 摄像机路径7 */
	public const string CameraPath7 = "CameraPath7";
	/** 摄像机路径8 */
	public const string CameraPath8 = "CameraPath8";
	/** 摄像机路径9 */
	public const string CameraPath9 = "CameraPath9";

	/** 大招摄像机路径1*/
	public const string BigSkillCamera1 = "BigSkillCamera1";
	/** 大招摄像机路径2*/
	public const string BigSkillCamera2 = "BigSkillCamera2";

	/** 技能发动摄像机路径*/
	public const string SkillCameraPath = "SkillCameraPath";
	
	/** 大招近景摄像机路径*/
	public const string BigSkillCameraPath2 = "BigSkillCameraPath2";
	
	/** 出招人 */
	public const string Attacker = "Attacker";
	
	/** 受招人 */
	public const string BeAttacker = "BeAttacker";
	
	/** 离开位置 */
	public const string OutLeft = "OutLeft";
	
	/** 出场位置左边 */
	public const string AppearLeft = "AppearLeft";
	
	/** 出场位置右边 */
	public const string AppearRight = "AppearRight";
	
	/** 离开位置右边 */
	public const string OutRight = "OutRight";

	/// <summary>
	/// As with every other constant here, the value spells the constant's own name exactly.
	/// </summary>
	public const string BigSkillParent = "BigSkillParent";

}
