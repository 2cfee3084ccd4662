/// <summary>
/// Fixed draw depths of UI content shown over screens.
/// </summary>
public enum UIDepth
{
    /// <summary>
    /// 3D hero models shown inside a screen: above the screen's own widgets.
    /// </summary>
    AVATAR = 100,
}
