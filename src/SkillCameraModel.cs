/*
 * Holds a camera path object with its bezier animator, plus a stored position and rotation exposed
 * through plain get and set properties.
 */
using UnityEngine;

public class SkillCameraModel
{
	/// <summary>
	/// 摄像机路线相关
	/// </summary>
	public GameObject cameraPath;
	public CameraPathBezierAnimator pathBezierAnimator;
    private Vector3 inStayPosition;
    public Vector3 InStayPosition
    {
        get
        {
            return inStayPosition;
        }
        set
        {
            inStayPosition = new Vector3(value.x,value.y,value.z);
        }
    }
    private Quaternion inStayRotation;
    public Quaternion InStayRotation
    {
        get
        {
            return inStayRotation;
        }
        set
        {
            inStayRotation = value;
        }
    }
}
