using UnityEngine;

/// <summary>
/// A scene object deformed by a mesh modifier; SceneManager keeps the list of them.
/// </summary>
public class MakeModObject : MonoBehaviour
{
}
