/*
 * Loads the skip button prefab asynchronously, places it top-aligned under the given parent, and
 * calls the supplied action when it is clicked.
 */
using UnityEngine;

public class SkipButton : MonoBehaviour {
	
	
	/// <summary>
	/// 添加跳过按钮
	/// </summary>
	/// <param name="parent">放置跳过按钮的物体的父物体</param>
	/// <param name="onClick">点击跳过按钮时触发的函数</param>
	public static void AddButton(Transform parent , System.Action onClick){
		Main.Instance.StartLoad("SkipButton" , (GameObject go , string name) => {
			
			UISprite sprite = go.GetComponent<UISprite>();
			// The static field holds only the most recently created button. It is set only when
			// the load finishes, so it is not yet assigned when AddButton returns.
			skipButton = go.AddComponent<SkipButton>();
			
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(841 , 454 , 0);
			go.transform.localScale = Vector3.one;
			
			ResizeUtil.AlignToTop(go);
			
			UIEventListener.Get(go.transform.gameObject).onClick = (obj) => {
                onClick();
			};
		});
	}
	
	
	public static SkipButton skipButton;
	
	
	
	private void Start(){
		// Runs after the load callback has set the parent, then raises the button above the
		// parent's widgets.
		NguiUtil.BringToTop(transform.parent.gameObject , gameObject);
	}
}
