// Stand-in for the Camera Path Animator plugin's CameraPathBezier: the path itself, a smooth curve
// through its control points (the CameraPathBezierControlPoint children of its GameObject, in child
// order). A path without control points gets two at its own position, as a new path has.
using System.Collections.Generic;
using UnityEngine;

public class CameraPathBezier : MonoBehaviour
{
    private readonly List<CameraPathBezierControlPoint> points = new List<CameraPathBezierControlPoint>();

    /// <summary>The control points, first to last (gathered from the children on first use).</summary>
    public List<CameraPathBezierControlPoint> controlPoints
    {
        get
        {
            if (points.Count < 2)
            {
                Collect();
            }
            return points;
        }
    }

    private void Collect()
    {
        List<CameraPathBezierControlPoint> controlPoints = points;
        controlPoints.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            CameraPathBezierControlPoint[] cp = transform.GetChild(i).GetComponents<CameraPathBezierControlPoint>();
            if (cp.Length > 0)
            {
                controlPoints.Add(cp[0]);
            }
        }
        while (controlPoints.Count < 2)
        {
            GameObject go = new GameObject("Point" + controlPoints.Count);
            go.transform.parent = transform;
            go.transform.position = transform.position;
            go.transform.rotation = transform.rotation;
            controlPoints.Add(go.AddComponent<CameraPathBezierControlPoint>());
        }
    }

    /// <summary>Position on the path at percentage t (0 = first point, 1 = last).</summary>
    public Vector3 GetPathPosition(float t)
    {
        int i;
        float u;
        Locate(t, out i, out u);
        Vector3 p0 = controlPoints[Mathf.Max(i - 1, 0)].transform.position;
        Vector3 p1 = controlPoints[i].transform.position;
        Vector3 p2 = controlPoints[i + 1].transform.position;
        Vector3 p3 = controlPoints[Mathf.Min(i + 2, controlPoints.Count - 1)].transform.position;
        // Cubic Bezier between p1 and p2 with handles along the neighbouring chords.
        Vector3 c1 = p1 + (p2 - p0) / 6f;
        Vector3 c2 = p2 - (p3 - p1) / 6f;
        float v = 1 - u;
        return v * v * v * p1 + 3 * v * v * u * c1 + 3 * v * u * u * c2 + u * u * u * p2;
    }

    public Quaternion GetPathRotation(float t)
    {
        int i;
        float u;
        Locate(t, out i, out u);
        return Quaternion.Slerp(controlPoints[i].transform.rotation, controlPoints[i + 1].transform.rotation, u);
    }

    /// <summary>Field of view on the path at percentage t.</summary>
    public float GetPathFOV(float t)
    {
        int i;
        float u;
        Locate(t, out i, out u);
        return Mathf.Lerp(controlPoints[i].FOV, controlPoints[i + 1].FOV, u);
    }

    // Each stretch between two control points takes an equal share of the path.
    private void Locate(float t, out int i, out float u)
    {
        int segments = controlPoints.Count - 1;
        float s = Mathf.Clamp01(t) * segments;
        i = Mathf.Min((int)s, segments - 1);
        u = s - i;
    }
}
