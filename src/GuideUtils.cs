/*
 * Helpers that tie UI objects to GuideManager's guide state: marking GuideInfo clicks, attaching
 * GuideInfo, and mapping notify guides to function ids.
 */
using UnityEngine;


public class GuideUtils{

	//功能性指引图片处理
	public static void UpdateGuideInfo(GameObject obj){
		// Marks the click only while a function guide is running, and ignores objects without a
		// GuideInfo.
		if (GuideManager.Instance.isFuncGuideRuning) {
			if(obj != null){
				GuideInfo guideInfo = obj.GetComponent<GuideInfo>();
				if(guideInfo != null){
					guideInfo.isClick = true;
				}
			}    
		}
	}
	public static GuideInfo AddGuideInfo(GameObject obj, int guideId){
		if(obj!=null){
			GuideInfo guideInfo = (GuideInfo)obj.AddComponent<GuideInfo>();
			guideInfo.id = guideId;
			guideInfo.transform = obj.transform;
			guideInfo.isClick = false;
			return guideInfo;
		}
		return null;
	}
	public static int GetNotifyGuideFuncId(){
		// Returns 0 when no notify guide is current, when curGuide is null, or when the id is
		// unmapped; for example, GUIDE_KAOSHI (7) gives 22.
		if(GuideManager.Instance.curNotifyGuideId != 0 && GuideManager.Instance.curGuide != null){
			int notifyId = GuideManager.Instance.curNotifyGuideId;
			switch(notifyId){
			case NotifyGuideType.GUIDE_YLSZ://元老赏赐
				return 32;
			case NotifyGuideType.GUIDE_PAIWEI_MATCH://排位赛
				return 31;
			}
			switch(notifyId){
			case NotifyGuideType.GUIDE_KAOSHI://考试
				return 22;
			case NotifyGuideType.GUIDE_PIPEI_MATCH://匹配赛
				return 28;
			case NotifyGuideType.GUIDE_KUAIHUO_LIN:
				return 29;
			}
			return 0;
		}
		return 0;
	}

}
