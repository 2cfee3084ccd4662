/*
 * Attaches a chest button to a parent at a fixed, bottom-aligned position and toggles between a
 * closed and an active child object. AddBox reuses any RewardBox already under the parent. In that
 * case the passed object is left untouched and the new click callback is not wired.
 */
using UnityEngine;

public class RewardBox : MonoBehaviour {
	
	
	private GameObject closeBoxGO;
	private GameObject openBoxGO;
	
	private uint state; // 1:关闭, 2:激活
	

	/// <summary>
	/// 添加宝箱
	/// </summary>
	/// <param name="go">宝箱I造的物体</param>
	/// <param name="parent">放置宝箱的物体的父物体的Transform</param>
	/// <param name="onClick">点击触发的函数</param>
	/// <returns></returns>
	public static RewardBox AddBox(GameObject go , Transform parent , System.Action onClick){
		RewardBox comp = parent.GetComponentInChildren<RewardBox>();
		if(comp != null){
			return comp;
		}
		UISprite sprite = go.GetComponent<UISprite>();
		go.AddComponent<RewardBox>();
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(813 , -398 , 0);
		go.transform.localScale = Vector3.one;
		ResizeUtil.AlignToBottom(go);
        UIEventListener.Get(go.transform.gameObject).onClick = (obj) =>
        {
            onClick();
        };
		return go.GetComponent<RewardBox>();
	}
	
	
	
	private void Awake(){
		closeBoxGO = (transform.Find("closeBox") as Transform).gameObject;
		openBoxGO = (transform.Find("openBox") as Transform).gameObject;
		// Awake shows the active child (state 2). Calling SetBoxState with no argument switches to
		// closed (state 1), and any other value hides both children.
		SetBoxState(2);
		
	}
	
	
	/// <summary>
	/// 显示宝箱
	/// </summary>
	/// <param name="state">1：关闭；2：激活</param>
	public void SetBoxState(uint state = 1){
		this.state = state;
		closeBoxGO.SetActive(state == 1);
		openBoxGO.SetActive(state == 2);
	}
	
	
	public uint State{
		get{
			return state;
		}
	}
	
	

	private void Start(){
		// This is done in Start rather than Awake because Awake runs inside AddComponent, before
		// AddBox sets the parent.
		NguiUtil.BringToTop(transform.parent.gameObject , gameObject);
	}
	
}
