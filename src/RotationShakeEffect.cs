using UnityEngine;

/// <summary>
/// Shakes its object by rotating it about z: shakeCount swings (left, right, back) spread over
/// duration seconds, then a still pause of pauseTime seconds; finished after that, with the
/// rotation as it was.
/// </summary>
public class RotationShakeEffect : IAnimationEffect
{
    private const float Angle = 15f;

    private GameObject target;
    private float duration;
    private int shakeCount;
    private float pauseTime;
    private float elapsed;
    private Quaternion startRotation;
    private bool finished;

    public RotationShakeEffect(float duration, int shakeCount, float pauseTime)
    {
        this.duration = duration;
        this.shakeCount = shakeCount;
        this.pauseTime = pauseTime;
    }

    public GameObject gameObject
    {
        set { target = value; }
    }

    public bool IsFinish
    {
        get { return finished; }
    }

    public void Init()
    {
        elapsed = 0f;
        finished = false;
        startRotation = target.transform.localRotation;
    }

    public void Update()
    {
        if (finished)
        {
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed < duration)
        {
            float phase = elapsed / duration * shakeCount * 2f * Mathf.PI;
            target.transform.localRotation = startRotation * Quaternion.Euler(0f, 0f, Mathf.Sin(phase) * Angle);
            return;
        }
        target.transform.localRotation = startRotation;
        if (elapsed >= duration + pauseTime)
        {
            finished = true;
        }
    }

    public void Stop()
    {
        if (target != null && !finished)
        {
            target.transform.localRotation = startRotation;
        }
        finished = true;
    }
}
