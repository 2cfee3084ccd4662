using UnityEngine;

/// <summary>
/// 建筑载入类
/// </summary>
public class BuildInfo : MonoBehaviour
{
    /// <summary>
    /// 建筑ID
    /// </summary>
    public int id;
    /// <summary>
    /// 建筑类型
    /// </summary>
    public BuildType BuildType;
    /// <summary>
    /// 是否需要预加载
    /// </summary>
    public bool isNeedPreload = true;
}
