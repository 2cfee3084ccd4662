/// <summary>
/// 地图处理类型
/// </summary>
public class MapProcessType
{
	/// <summary>
	/// 正常地图
	/// </summary>
	public const int MAP_PROCESS_0 = 0;

	/// <summary>
	/// MAP_PROCESS_5 and MAP_PROCESS_6 are the values SceneManager compares against processType
	/// when classifying loads, caching return maps and routing BackToCity.
	/// </summary>
	public const int MAP_PROCESS_1 = 1;
	public const int MAP_PROCESS_2 = 2;
	public const int MAP_PROCESS_3 = 3;
	public const int MAP_PROCESS_4 = 4;
	public const int MAP_PROCESS_5 = 5;
	public const int MAP_PROCESS_6 = 6;
	public const int MAP_PROCESS_7 = 7;
	public const int MAP_PROCESS_8 = 8;
	public const int MAP_PROCESS_9 = 9;
}
