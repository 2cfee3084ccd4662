using UnityEngine;

/// <summary>
/// Converts lengths from the art's 1920-wide layout to the current screen.
/// </summary>
public class LocalmeishuData
{
    public static int GetXvalue(int x)
    {
        return Mathf.RoundToInt(x * Screen.width / 1920f);
    }
}
