/*
 * Data for one guide step: the target object, the arrow direction (right by default), the label
 * text and a drag flag.
 */
using System;
using UnityEngine;

public class GuideModel
{
	public GameObject target;
	public string dir = GuideDirectionType.RIGHT;
	public string label = String.Empty;
	public bool isDragable = false;
}
