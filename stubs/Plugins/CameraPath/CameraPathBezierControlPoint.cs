// Stand-in for the Camera Path Animator plugin's control point: a child of the path whose transform
// gives a point (position and rotation) the path passes, with the field of view wanted there.
using UnityEngine;

public class CameraPathBezierControlPoint : MonoBehaviour
{
    public float FOV = 60;
}
