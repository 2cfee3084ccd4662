using UnityEngine;

/// <summary>
/// The scene root ("DynamicObjects", made by SceneManager.Setup and kept across levels) under
/// which builds, players, NPCs and fight resources are put.
/// </summary>
public static class DynamicObjectsParent
{
    public static Transform transform
    {
        get
        {
            GameObject go = SceneManager.Instance.DynamicObjectsParent;
            return go != null ? go.transform : null;
        }
    }
}
