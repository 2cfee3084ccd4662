using UnityEngine;

/// <summary>
/// 传送点信息
/// </summary>
public class TeleportInfo : MonoBehaviour
{
	/// <summary>
	/// Public fields, so Unity serializes both ids with the scene or prefab.
	/// </summary>
	public int id;
	public int targetID;
}
