using UnityEngine;

/// <summary>
/// Map clicks on the main camera of a map level (not on the UI, not during a function guide): a
/// tap on a role, an NPC or a clickable building makes it the hero's target, which walks the hero there and
/// runs its interaction; a tap on the ground stops any tracking and walks the hero to the tapped
/// point. Screens turn it off (enabled = false) while the hero must not move.
/// </summary>
public class MapSelector : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetButtonDown("Fire1") && UICamera.hoveredObject == null)
        {
            Select(Input.mousePosition);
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
            Select(UICamera.currentTouch.pos);
        }
    }

    /// <summary>
    /// Takes what the ray through the screen point hits first: a map object (found by its tag and
    /// name, as MapScene.GetMapObject finds it; a building only while it can be clicked) becomes
    /// the hero's target, else the hero walks to the point.
    /// </summary>
    private void Select(Vector3 screenPoint)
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
            GameObject go = hit.collider.gameObject;
            BaseMapObject target = SceneManager.Instance.MapScene.GetMapObject(go.name, go.tag);
            Build build = target as Build;
            PlayerManager.Instance.ClearTrackingTarget();
            if (target != null && target != PlayerManager.Instance.HeroPlayer && (build == null || build.IsCanClick))
            {
                // As a seek does, the NPC's or building's id goes with it (its dialogues find the
                // NPC by TargetNpcId).
                if (target is Npc)
                {
                    PlayerManager.Instance.HeroPlayer.TargetNpcId = (int)target.Info.id;
                }
                else if (build != null)
                {
                    PlayerManager.Instance.HeroPlayer.TargetBuildId = build.Id;
                }
                PlayerManager.Instance.HeroPlayer.TargetMapObject = target;
                return;
            }
            PlayerManager.Instance.HeroPlayer.WalkBy(hit.point, false, true);
        }
    }
}
