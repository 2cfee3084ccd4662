/*
 * Popup listing team attribute bonuses. Show registers a reply handler and sends a request, and
 * the reply is formatted into two columns of bonus text. Hide, also reached by clicking the mask,
 * unregisters the handler and deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAddAttribute:MonoBehaviour {

	UILabel titleTxt;
	UILabel contextTxt;
	UILabel tips1Txt;
	UILabel tips2Txt;

	public HeroAddAttribute()
	{


		// Display order of attribute types. Each type t reads msg.value_list[t-1] and
		// attrNameList[t-1], so types must lie in 1 to 10; for example, type 5 uses index 4 of
		// both lists.
		attrTypeList=new List<uint>{5,8,1,9,3,6,2,7,4,10};
		attrNameList=new List<string>{"外攻","内攻","外防","内防","生命","速度","追击","暴击","暴伤","控制"};

		maxValueLenth=4;
	}

	List<uint> attrTypeList;
	List<string> attrNameList;
	int attrDetailIndex;
	GameObject mask;
	GuideInfo info;
	protected void Awake()
	{
		mask=transform.Find("mask").gameObject;
		titleTxt=transform.FindChild("UILabel_13").GetComponent<UILabel>();
		contextTxt=transform.FindChild("content").GetComponent<UILabel>();
		tips1Txt=transform.FindChild("txt1").GetComponent<UILabel>();
		tips2Txt=transform.FindChild("txt2").GetComponent<UILabel>();
		titleTxt.text=LanguageXml.GetLanguage("属性加成");
		tips1Txt.text=LanguageXml.GetLanguage("根据当前侠客收集状况，您获得以下队伍属性加成：");
		tips2Txt.text=LanguageXml.GetLanguage("所有上阵侠客都享受以上属性加成效果，拥有侠客越多，侠客星级越高，属性加成值越高。");

		if(GuideManager.Instance.isFuncGuideRuning)
		{
			info=gameObject.AddComponent<GuideInfo>();
			info.transform=transform;
			info.id=1001003;
		}
	}

	public void Hide()
	{

		UIEventListener.Get(mask).onClick=null;
		ProtoManager.RemoveMsgListener<ProtoMsg.stRetHeroAttrExtra_SC>(OnRetHeroAttrDetail);
		gameObject.SetActive(false);
		
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
		UIEventListener.Get(mask).onClick=onHide;
		ProtoManager.AddMsgListener<ProtoMsg.stRetHeroAttrExtra_SC>(OnRetHeroAttrDetail);
		ProtoMsg.stReqHeroAttrExtra_CS req=new ProtoMsg.stReqHeroAttrExtra_CS();
		ProtoManager.Send(req);
	}

	void onHide(GameObject go)
	{
		if(GuideManager.Instance.isFuncGuideRuning)
		{
			// info exists only if the guide was already running when Awake ran.
			info.isClick=true;
		}
		Hide();
	}
	
	int maxValueLenth;
	void OnRetHeroAttrDetail(BaseEvent obj)
	{
		ProtoMsg.stRetHeroAttrExtra_SC msg=((ProtoEvent)obj).GetData<ProtoMsg.stRetHeroAttrExtra_SC>();
		string context=string.Empty;
		for(int i=0;i<attrTypeList.Count;i++)
		{
			uint attrType=attrTypeList[i];
			uint value=msg.value_list[(int)(attrType-1)];
			string valueStr=value.ToString();
			string attrName=attrNameList[(int)(attrType-1)];
			// Even positions start a row and are padded with spaces to maxValueLenth characters
			// plus a fixed gap. Odd positions end the row with a newline, so the ten entries form
			// five rows of two. Example: value 12 becomes "12  ".
			if(i%2!=0)
			{
				context+=LanguageXml.GetLanguage(attrName)+"+"+valueStr+"\n";
			}
			else
			{
				while(valueStr.Length<maxValueLenth)
				{
					valueStr+=" ";
				}
				context+=LanguageXml.GetLanguage(attrName)+"+"+valueStr+"                         ";
			}

		}
		contextTxt.text=context;
		contextTxt.alignment=NGUIText.Alignment.Justified;
		contextTxt.overflowMethod=UILabel.Overflow.ResizeFreely;
	} 
}
