/*
 * Page indicator dot; the write-only IsSlect property swaps its "normal" and "select" children.
 */
using UnityEngine;

public class PagePoint:MonoBehaviour
{
	private GameObject normal;
	private GameObject select;
	
	private void Awake()
	{
		normal=transform.Find("normal").gameObject;
		select=transform.Find("select").gameObject;
		IsSlect=false;
	}
	
	public bool IsSlect
	{
		set
		{
			select.SetActive(value);
			normal.SetActive(!value);
		}
	}
}
