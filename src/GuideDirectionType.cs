/*
 * String names for directions, matched by GuideArrowView's alignment switches and by
 * GuideSkipButton.
 */
using UnityEngine;

//箭头指向方向类
public class GuideDirectionType
{
	public const string LEFT = "left";
	public const string RIGHT = "right";
	public const string TOP = "top";
	public const string BOTTOM = "bottom";
	public const string BOTTOM_RIGHT = "bottomRight";
	public const string TOP_LEFT = "topLeft";
}
