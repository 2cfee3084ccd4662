using UnityEngine;

/// <summary>
/// Helpers for the Lua side.
/// </summary>
public class Util
{
    /// <summary>
    /// Frees unused assets and collects garbage (as Main.GC).
    /// </summary>
    public static void ClearMemory()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
