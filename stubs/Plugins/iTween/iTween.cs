// Stand-in for the iTween tweening library: MoveTo (to a position, to x/y/z, or along a path),
// ScaleTo and ShakePosition run as an iTween component on the target over game time
// (Time.deltaTime) with the hash's easetype, then SendMessage the "oncomplete" method to the target
// and remove themselves. Stop removes a target's tweens.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // Kept in iTween's order: configuration tables pick an ease by its index.
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad,
        easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart,
        easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine,
        easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc,
        linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic,
        punch
    }

    private enum Kind { Move, Scale, Shake }

    private Kind kind;
    private bool isLocal;
    private float duration;
    private float elapsed;
    private Func<float, float> ease;
    private Vector3[] points;
    private Vector3 shakeAmount;
    private string onComplete;
    private bool stopped;

    /// <summary>Builds the argument table from name/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        // An odd trailing argument is dropped here without notice, while iTween's Hash logs an
        // error and returns null when the count is odd.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Move, args);
        Transform t = target.transform;
        Vector3 from = tween.isLocal ? t.localPosition : t.position;
        if (args.Contains("path"))
        {
            // Only a Vector3 sequence is accepted here, so a Transform[] path, which iTween takes,
            // fails this cast.
            List<Vector3> path = new List<Vector3>((IEnumerable<Vector3>)args["path"]);
            if (path.Count == 0 || path[0] != from)
            {
                path.Insert(0, from);
            }
            tween.points = path.ToArray();
        }
        else
        {
            // "position" must be a Vector3 here, while iTween also takes a Transform.
            Vector3 to = args.Contains("position") ? (Vector3)args["position"] : from;
            if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
            if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
            if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
            tween.points = new Vector3[] { from, to };
        }
        tween.Begin();
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, Kind.Scale, args);
        Vector3 from = target.transform.localScale;
        // Only "scale" is read here, and only as a Vector3; iTween's ScaleTo also takes a
        // Transform and separate "x", "y" and "z" values.
        Vector3 to = args.Contains("scale") ? (Vector3)args["scale"] : from;
        tween.points = new Vector3[] { from, to };
        tween.Begin();
    }

    /// <summary>Shakes the target around its position by up to amount, fading out over time seconds.</summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween tween = Launch(target, Kind.Shake, Hash("time", time));
        tween.shakeAmount = amount;
        tween.points = new Vector3[] { target.transform.position };
        tween.Begin();
    }

    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.Finish(false);
        }
    }

    /// <summary>The position (world space) this move tween puts its target at time seconds from now.</summary>
    public Vector3 ApplyMoveToTargetsBy(float time)
    {
        if (kind != Kind.Move || points == null)
        {
            return transform.position;
        }
        Vector3 p = Evaluate(duration > 0 ? Mathf.Clamp01((elapsed + time) / duration) : 1);
        if (isLocal && transform.parent != null)
        {
            p = transform.parent.TransformPoint(p);
        }
        return p;
    }

    // A new tween replaces a running one of the same kind on the target.
    private static iTween Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = null;
        foreach (iTween t in target.GetComponents<iTween>())
        {
            if (t.kind == kind && !t.stopped)
            {
                tween = t;
                break;
            }
        }
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.kind = kind;
        tween.stopped = false;
        tween.elapsed = 0;
        // Only "time", "islocal", "oncomplete" and "easetype" are read here. iTween's "delay",
        // "speed", "looptype", "oncompletetarget" and "oncompleteparams" are ignored, so a tween
        // starts at once, plays one time and sends its message, with no argument, to its own
        // object.
        tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
        tween.onComplete = args.Contains("oncomplete") ? (string)args["oncomplete"] : null;
        // An easetype given as a string, which iTween accepts, fails this cast.
        tween.ease = GetEase(args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo);
        return tween;
    }

    private void Begin()
    {
        if (duration <= 0)
        {
            Apply(1);
            Finish(true);
        }
    }

    private void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        Apply(t);
        if (t >= 1)
        {
            Finish(true);
        }
    }

    private void Apply(float t)
    {
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                if (isLocal)
                {
                    tr.localPosition = Evaluate(t);
                }
                else
                {
                    tr.position = Evaluate(t);
                }
                break;
            case Kind.Scale:
                tr.localScale = Vector3.LerpUnclamped(points[0], points[1], ease(t));
                break;
            case Kind.Shake:
                float fade = 1 - t;
                tr.position = t >= 1 ? points[0] : points[0] + new Vector3(
                    UnityEngine.Random.Range(-shakeAmount.x, shakeAmount.x) * fade,
                    UnityEngine.Random.Range(-shakeAmount.y, shakeAmount.y) * fade,
                    UnityEngine.Random.Range(-shakeAmount.z, shakeAmount.z) * fade);
                break;
        }
    }

    // Straight line for two points; a Catmull-Rom curve through the points of a path.
    private Vector3 Evaluate(float t)
    {
        float e = ease(t);
        if (points.Length == 2)
        {
            return Vector3.LerpUnclamped(points[0], points[1], e);
        }
        int segments = points.Length - 1;
        float s = Mathf.Clamp(e, 0, 1) * segments;
        int i = Mathf.Min((int)s, segments - 1);
        float u = s - i;
        Vector3 p0 = points[Mathf.Max(i - 1, 0)];
        Vector3 p1 = points[i];
        Vector3 p2 = points[i + 1];
        Vector3 p3 = points[Mathf.Min(i + 2, segments)];
        return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u)
            + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
    }

    private void Finish(bool completed)
    {
        if (stopped)
        {
            return;
        }
        stopped = true;
        Destroy(this);
        if (completed && !string.IsNullOrEmpty(onComplete))
        {
            gameObject.SendMessage(onComplete);
        }
    }

    private static Func<float, float> GetEase(EaseType type)
    {
        string name = type.ToString();
        Func<float, float> curve;
        if (name.EndsWith("Quad")) curve = t => t * t;
        else if (name.EndsWith("Cubic")) curve = t => t * t * t;
        else if (name.EndsWith("Quart")) curve = t => t * t * t * t;
        else if (name.EndsWith("Quint")) curve = t => t * t * t * t * t;
        else if (name.EndsWith("Sine")) curve = t => 1 - Mathf.Cos(t * Mathf.PI / 2);
        else if (name.EndsWith("Expo")) curve = t => t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
        else if (name.EndsWith("Circ")) curve = t => 1 - Mathf.Sqrt(1 - t * t);
        else if (name.EndsWith("Back")) curve = t => t * t * (2.70158f * t - 1.70158f);
        else if (name.EndsWith("Bounce")) curve = t => 1 - BounceOut(1 - t);
        else if (name.EndsWith("Elastic")) curve = t => t <= 0 || t >= 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
        else if (type == EaseType.spring) return t => 1 - Mathf.Cos(t * 4.5f * Mathf.PI) * Mathf.Exp(-6 * t);
        else if (type == EaseType.punch) return t => Mathf.Sin(t * 3 * Mathf.PI) * (1 - t);
        else return t => t;

        if (name.StartsWith("easeInOut"))
        {
            return t => t < 0.5f ? curve(2 * t) / 2 : 1 - curve(2 - 2 * t) / 2;
        }
        if (name.StartsWith("easeOut"))
        {
            return t => 1 - curve(1 - t);
        }
        return curve;
    }

    private static float BounceOut(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
