/*
 * A navigation cell that shows a label and switches between its normal and select sprites; Index
 * only stores a position set by the caller.
 */
using UnityEngine;

public class NativgateItemComponent : MonoBehaviour {

	UILabel label;
	
	// 高亮显示的背景
	UISprite normalSp;
	
	UISprite selectSp;
	
	private string labelStr = string.Empty;
	
	// 记录这个格子的位置
	private int index;
	
	private bool isSelect;
	
	public void Awake ()
	{
		label =  CommonUtil.GetComponent<UILabel>(transform, "Label");
		normalSp = CommonUtil.GetComponent<UISprite>(transform, "normal");
		selectSp = CommonUtil.GetComponent<UISprite>(transform, "select");
		selectSp.gameObject.SetActive(false);
	}

	// Use this for initialization
	public void Start () {
		// Text set while the label was still null is kept in labelStr and applied here.
		label.text = labelStr;
	}
	
	// 设置文本
	public string LabelStr
	{
		set
		{
			if(labelStr != value)
			{
				labelStr = value;
				if(label != null)
				{
					label.text = value;
				}
			}
		}
	}
	
	public int Index
	{
		get
		{
			return index;
		}
		set
		{
			index = value;
		}
	}
	
	// 是否选中
	public bool IsSelect
	{
		set
		{
			isSelect = value;
			selectSp.gameObject.SetActive(isSelect);
			normalSp.gameObject.SetActive(!isSelect);
		}
	}
	
}
