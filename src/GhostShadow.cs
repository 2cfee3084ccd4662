using UnityEngine;

/// <summary>
/// The after-image trail of a fighter; a rendering effect, so it only keeps whether it is on.
/// </summary>
public class GhostShadow : MonoBehaviour
{
    public bool IsPlaying { get; private set; }

    public void Begin()
    {
        IsPlaying = true;
    }

    public void Stop()
    {
        IsPlaying = false;
    }
}
