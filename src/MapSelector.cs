using UnityEngine;

/// <summary>
/// Map clicks on the main camera of a map level: a tap on the ground (not on the UI, not during
/// a function guide) stops any tracking and walks the hero to the tapped point. Screens turn it
/// off (enabled = false) while the hero must not move.
/// </summary>
public class MapSelector : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetButtonDown("Fire1") && UICamera.hoveredObject == null)
        {
            WalkTo(Input.mousePosition);
        }
    }

    /// <summary>
    /// A tap that NGUI's event camera passes to the main camera because no collider of the UI or
    /// the map took it (its fall-through), at the touch's screen point.
    /// </summary>
    private void OnClick()
    {
        if (enabled && UICamera.currentTouch != null)
        {
            WalkTo(UICamera.currentTouch.pos);
        }
    }

    /// <summary>
    /// Walks to the ground that the ray through the screen point hits.
    /// </summary>
    private void WalkTo(Vector3 screenPoint)
    {
        Camera camera = GetComponent<Camera>();
        if (GuideManager.Instance.isFuncGuideRuning || camera == null || !camera.enabled)
        {
            return;
        }
        Ray ray = camera.ScreenPointToRay(screenPoint);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            PlayerManager.Instance.ClearTrackingTarget();
            PlayerManager.Instance.HeroPlayer.WalkBy(hit.point, false, true);
        }
    }
}
