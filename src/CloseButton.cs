/*
 * Attaches a close button under a UI parent, and reuses any CloseButton already found among its
 * children instead of loading a second one. Loading is asynchronous. The callback drops the new
 * object if the parent is gone by then; otherwise it parents, names and positions the object,
 * wires the click, and only after that reports the component through onComplete. While a function
 * guide is running, a click marks the guide info as clicked and calls the caller's action 0.1
 * seconds later.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour {
	
	public static void AddCloseButton(Transform parent,System.Action onClick,System.Action<CloseButton> onComplete=null){
		CloseButton closeButton = parent.GetComponentInChildren<CloseButton>();
		if(closeButton!=null){
			if(onComplete != null){
				onComplete(closeButton);
			}
			return;
		}
		Main.Instance.StartLoad("CloseButton",delegate(GameObject go,string name) {
			if(parent == null){
				Destroy(go);
				return ;
			}
			closeButton = go.AddComponent<CloseButton>();
			go.transform.parent = parent;
			go.transform.localScale = Vector3.one;
			go.name = "CloseButtonByAuto";
			// x is the screen height scaled to a 1920-wide reference. For example, a 1280x720
			// screen gives x = 720 * 1.5 = 1080, which places the button at (960, 540).
			float x = Screen.height * (1920.0f/Screen.width);
			float endY;
			endY = x / 2f;
			go.transform.localPosition = new Vector3(960,endY,0);
			AddCloseClick(go.transform,onClick);
			if(onComplete != null){
				onComplete(closeButton);
			}
		});
		
	}
	
	public static void AddCloseButton(Transform parent,Vector3 localPosition,System.Action onClick,System.Action<CloseButton> onComplete=null){
		CloseButton closeButton = parent.GetComponentInChildren<CloseButton>();
		if(closeButton!=null){
			if(onComplete != null){
				onComplete(closeButton);
			}
			return;
		}
		Main.Instance.StartLoad("CloseButton",delegate(GameObject go,string name) {
			if(parent == null){
				Destroy(go);
				return ;
			}
			closeButton = go.AddComponent<CloseButton>();
			go.transform.parent = parent;
			go.transform.localScale = Vector3.one;
			go.name = "CloseButtonByAuto";
			go.transform.localPosition = localPosition;
			AddCloseClick(go.transform,onClick);
			if(onComplete != null){
				onComplete(closeButton);
			}
		});
		
	}
	
	private static void AddCloseClick(Transform trans,System.Action onClick){
		GuideInfo guideInfo = trans.gameObject.AddComponent<GuideInfo>();
		// The fixed id 1000 identifies this GuideInfo; UpdateGuideInfo later sets its isClick flag
		// during a guide.
		guideInfo.id = 1000;
		guideInfo.transform = trans.gameObject.transform;
		UIEventListener.Get(CommonUtil.GetComponent<UIButton>(trans,"button").gameObject).onClick = 
			delegate(GameObject obj) {
				UpdateGuideInfo(trans.gameObject);
				//为防止界面路径, 延迟调用一下
				if(GuideManager.Instance.isFuncGuideRuning){
					SetTimeout.Start(delegate() {
						onClick();
					},0.1f,true);
				}else{
					onClick();
				}
			};
	}
	
	private static void UpdateGuideInfo(GameObject obj){
		if(GuideManager.Instance.isFuncGuideRuning){
			GuideInfo info = obj.GetComponent<GuideInfo>();
			if(info != null){
				info.isClick = true;	
			}
		}
	}
	
	public void Start(){
		NguiUtil.BringToTop(transform.parent.gameObject,gameObject);
	}
	
}
