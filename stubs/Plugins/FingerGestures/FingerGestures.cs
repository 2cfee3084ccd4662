// Stand-in for the FingerGestures library's FingerGestures class: names the eight swipe directions and
// turns a swipe vector into one of them.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection
    {
        None,
        Right,
        Left,
        Up,
        Down,
        UpperLeft,
        UpperRight,
        LowerLeft,
        LowerRight
    }

    // Directions by 45-degree sector, counter-clockwise from the +x axis.
    private static readonly SwipeDirection[] sectors =
    {
        SwipeDirection.Right, SwipeDirection.UpperRight, SwipeDirection.Up, SwipeDirection.UpperLeft,
        SwipeDirection.Left, SwipeDirection.LowerLeft, SwipeDirection.Down, SwipeDirection.LowerRight
    };

    /// <summary>The nearest of the eight directions to dir (None for a zero vector).</summary>
    public static SwipeDirection GetSwipeDirection(Vector2 dir)
    {
        return GetSwipeDirection(dir, 22.5f);
    }

    /// <summary>The nearest of the eight directions to dir, or None when it is more than tolerance degrees off.</summary>
    public static SwipeDirection GetSwipeDirection(Vector2 dir, float tolerance)
    {
        if (dir.sqrMagnitude < 0.000001f)
        {
            return SwipeDirection.None;
        }
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        if (angle < 0)
        {
            angle += 360;
        }
        int sector = Mathf.RoundToInt(angle / 45f) % 8;
        float deviation = Mathf.Abs(Mathf.DeltaAngle(angle, sector * 45f));
        return deviation <= tolerance ? sectors[sector] : SwipeDirection.None;
    }
}
