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
        if (!Input.GetButtonDown("Fire1") || UICamera.hoveredObject != null || GuideManager.Instance.isFuncGuideRuning)
        {
            return;
        }
        Camera camera = GetComponent<Camera>();
        if (camera == null || !camera.enabled)
        {
            return;
        }
        Ray ray = camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            PlayerManager.Instance.ClearTrackingTarget();
            PlayerManager.Instance.HeroPlayer.WalkBy(hit.point, false, true);
        }
    }
}
