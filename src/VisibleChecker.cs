using UnityEngine;

/// <summary>
/// Sits on each mesh of a role and records whether a camera sees it (Role.IsVisible reads it).
/// </summary>
public class VisibleChecker : MonoBehaviour
{
    public bool isVisible { get; set; }

    public Role Player { get; set; }

    private void OnBecameVisible()
    {
        isVisible = true;
    }

    private void OnBecameInvisible()
    {
        isVisible = false;
    }
}
