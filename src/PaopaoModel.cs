/*
 * Copies one stNotifyBubble_SC message into plain fields. It derives a fixed avatar ID from the
 * sender's sex and a text style from the message type and the reply flag. GetActiveName turns a
 * bubble type number into a localized label.
 */
using System;
using ProtoMsg;

/// <summary>
/// 泡泡数据
/// </summary>
public class PaopaoModel {
	public ulong ID = 0; //泡泡id
	public uint Type = 0; //消息类型
	public uint ActiveType = 0; //泡泡类型 1 交友登陆泡泡 2 有缘人泡泡 3 复仇泡泡
	public string Data = null;  //泡泡上显示的内容 留言和邮箱则是一段文本
	public uint MissTime = 0; //消失时间
	public ulong SenderIcon = 0;  //发送泡泡的人的头像
	public ulong SenderFBImage = 0;//fb头像
	public ulong SenderID = 0; //泡泡发送者ID
	public string SenderName = null; //发送者姓名
	public uint Sex = 0; //1男  2女
	public uint AvatarID = 0; //发送者形象
	public uint SenderPos = 0; //发送者位置
	public uint SenderDistance = 0; //发送着距离
	public bool IsReply = false; //是否是聊天回复记录的泡泡
	public uint LV = 0;  //发送者等级
	public uint Power = 0;
	public uint Process = 0;  //悬赏当前进度值
	public uint Max = 0; //悬赏需要的总进度
	public uint OverTime = 0; //悬赏泡泡结束时间
	public bool isReSend = false; //是否参与悬赏
	
	public PaopaoTxtType TxtType = PaopaoTxtType.otherTxt;
	
	/// <summary>
	/// A null message leaves every field at its default, including otherTxt.
	/// </summary>
	public PaopaoModel(stNotifyBubble_SC cmdInfo){
		if(cmdInfo != null){
			ID = cmdInfo.bid;
			Type = cmdInfo.main_type;
			ActiveType = cmdInfo.bubble_type;
			Data = cmdInfo.str_data;
			MissTime = cmdInfo.miss_time;
			SenderID = cmdInfo.charid;
			SenderName = cmdInfo.name;
			SenderFBImage = cmdInfo.image;
			SenderIcon = cmdInfo.icon;
			SenderPos = cmdInfo.pos;
			SenderDistance = cmdInfo.distance;
			IsReply = cmdInfo.flag == 1;
			
			LV = cmdInfo.data_1;
			Power = cmdInfo.data_2;
			Process = cmdInfo.process;
			Max = cmdInfo.max;
			OverTime = cmdInfo.over_time;
			
			Sex = cmdInfo.sex;
			// Only sex 1 gets 2000; any other value, 0 included, gets 2001.
			if(Sex == 1){
				AvatarID = 2000;
			}else{
				AvatarID = 2001;
			}
			isReSend = cmdInfo.is_resend == 1;
			
			// Type 1 is checked first, so a type-1 reply is still systemTxt.
			if(Type == 1){
				TxtType = PaopaoTxtType.systemTxt;
			}else if(IsReply){
				TxtType = PaopaoTxtType.myTxt;
			}else{
				TxtType = PaopaoTxtType.otherTxt;
			}
		}
	}
	
	//返回泡泡类型
	public static string GetActiveName(uint i){
		switch(i){
		case 1:
			return LanguageXml.GetLanguage("交友");
		case 2:
			return LanguageXml.GetLanguage("有缘人");
		case 3:
			return LanguageXml.GetLanguage("复仇");
		case 4:
			return LanguageXml.GetLanguage("吐槽");
		case 5:
			return LanguageXml.GetLanguage("求助");
		case 6:
			return LanguageXml.GetLanguage("拼战");
		case 7:
			return LanguageXml.GetLanguage("财神");
		case 8:
			return LanguageXml.GetLanguage("悬赏");
		case 9:
			return LanguageXml.GetLanguage("强化");
		case 11:
			return LanguageXml.GetLanguage("材料");
		case 12:
			return LanguageXml.GetLanguage("修炼");
		case 10:
			return LanguageXml.GetLanguage("宝石");
		default:
			return LanguageXml.GetLanguage("交友");
		}
	}
}
