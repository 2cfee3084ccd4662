using System;
using UnityEngine;

/// <summary>
/// Plane geometry for the joystick.
/// </summary>
public class GeomUtil
{
    /// <summary>
    /// The unit direction from one point towards another (zero when they coincide).
    /// </summary>
    public static Vector2 AngleSpeed(Vector2 from, Vector2 to)
    {
        Vector2 d = to - from;
        float length = d.magnitude;
        return length > 0f ? d / length : Vector2.zero;
    }

    /// <summary>
    /// The angle in degrees of the line from one point to another, counter-clockwise from +x.
    /// </summary>
    public static double PointDegrees(Vector2 from, Vector2 to)
    {
        return Math.Atan2(to.y - from.y, to.x - from.x) * 180.0 / Math.PI;
    }

    /// <summary>
    /// The point at the given angle (degrees) and distance from center.
    /// </summary>
    public static Vector2 DegreesCirclePoint(Vector2 center, double degrees, double radius)
    {
        double rad = degrees * Math.PI / 180.0;
        return new Vector2((float)(center.x + radius * Math.Cos(rad)), (float)(center.y + radius * Math.Sin(rad)));
    }
}
