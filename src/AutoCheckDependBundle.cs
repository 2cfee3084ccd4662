using UnityEngine;

/// <summary>
/// Put on objects made from a bundle; url names the bundle the object came from.
/// </summary>
public class AutoCheckDependBundle : MonoBehaviour
{
    public string url { get; set; }
}
