// Stand-in for the Camera Path Animator plugin's CameraPathBezierAnimator: moves (and turns) its
// animationTarget along the path over pathTime seconds of game time. Play/Stop/Seek are called
// directly or by SendMessage; when a "once" run ends it plays nextAnimation.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public enum modes
    {
        once,
        loop,
        reverse,
        reverseLoop,
        pingPong
    }

    public CameraPathBezier _bezier;
    public Transform animationTarget;
    /// <summary>When on, the target's Camera also takes the path's field of view.</summary>
    public bool isCamera = true;
    public bool playOnStart = true;
    public modes mode = modes.once;
    /// <summary>Seconds for one run along the whole path.</summary>
    public float pathTime = 10;
    public CameraPathBezierAnimator nextAnimation;

    private float percentage;
    private bool playing;
    private bool pingPongBack;

    public CameraPathBezier bezier
    {
        get
        {
            if (_bezier == null)
            {
                _bezier = GetComponent<CameraPathBezier>();
                if (_bezier == null)
                {
                    _bezier = gameObject.AddComponent<CameraPathBezier>();
                }
            }
            return _bezier;
        }
    }

    private void Awake()
    {
        CameraPathBezier unused = bezier;
    }

    private void Start()
    {
        if (playOnStart)
        {
            Play();
        }
    }

    public void Play()
    {
        if (animationTarget == null && Camera.main != null)
        {
            animationTarget = Camera.main.transform;
        }
        playing = true;
        pingPongBack = false;
        if (mode == modes.reverse || mode == modes.reverseLoop)
        {
            if (percentage <= 0)
            {
                percentage = 1;
            }
        }
        UpdateTarget();
    }

    public void Stop()
    {
        playing = false;
        percentage = 0;
    }

    /// <summary>Puts the target at percentage value (0 = start, 1 = end) of the path.</summary>
    public void Seek(float value)
    {
        percentage = Mathf.Clamp01(value);
        UpdateTarget();
    }

    private void Update()
    {
        if (!playing)
        {
            return;
        }
        float step = pathTime > 0 ? Time.deltaTime / pathTime : 1;
        bool finished = false;
        switch (mode)
        {
            case modes.once:
                percentage += step;
                if (percentage >= 1)
                {
                    percentage = 1;
                    finished = true;
                }
                break;
            case modes.loop:
                percentage = Mathf.Repeat(percentage + step, 1);
                break;
            case modes.reverse:
                percentage -= step;
                if (percentage <= 0)
                {
                    percentage = 0;
                    finished = true;
                }
                break;
            case modes.reverseLoop:
                percentage = Mathf.Repeat(percentage - step, 1);
                break;
            case modes.pingPong:
                percentage += pingPongBack ? -step : step;
                if (percentage >= 1)
                {
                    percentage = 1;
                    pingPongBack = true;
                }
                else if (percentage <= 0)
                {
                    percentage = 0;
                    pingPongBack = false;
                }
                break;
        }
        UpdateTarget();
        if (finished)
        {
            playing = false;
            if (nextAnimation != null && nextAnimation != this)
            {
                nextAnimation.Seek(0);
                nextAnimation.Play();
            }
        }
    }

    private void UpdateTarget()
    {
        if (animationTarget == null)
        {
            return;
        }
        animationTarget.position = bezier.GetPathPosition(percentage);
        animationTarget.rotation = bezier.GetPathRotation(percentage);
        if (isCamera)
        {
            Camera cam = animationTarget.GetComponent<Camera>();
            if (cam != null)
            {
                cam.fieldOfView = bezier.GetPathFOV(percentage);
            }
        }
    }
}
