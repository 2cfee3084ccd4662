using UnityEngine;

/// <summary>
/// Marks a scene's UI layer: the object that screens, pop-ups and HUD items are put under
/// (Scene.UILayer); NguiUtil.BringToTop accepts it for the layer's GameObject.
/// </summary>
public class UILayer : MonoBehaviour
{
}
