/*
 * Shows a teaching tip arrow beside a bubble at most once per tip kind and user. ShowTips removes
 * any current arrow and asks GetIsShow whether PlayerPrefs already holds the flag for this
 * activeType, sender side and UserID. It then calls GetTips, which both picks the localized text
 * and stores that flag. The key is the prefix, then activeType, then 1 or 0 for isSystem, then
 * UserID. For activeType 6 from the system it is "paopaoTip_6_1_" followed by the UserID.
 */
using UnityEngine;


/// <summary>
/// 泡泡提示处理类
/// 目前添加的是挑战比拼 和 悬赏任务 ，
/// </summary>

public class PaopaoTipData 
{
    private static PaopaoTipData instance;
    public static PaopaoTipData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PaopaoTipData();
            }
            return instance;
        }
    }
    
	private PaopaoArrowView _curTipsArrow; 

    public PaopaoTipData ()
	{
	}


    private string PAOPAO_TIP = "paopaoTip_";
    /// <summary>
    /// Only types 6 and 8 have text, and type 8 has text only when isSystem is true. Any other
    /// combination returns empty and stores nothing.
    /// </summary>
    string GetTips(uint activeType , bool isSystem)
    {
        string textResult;

        switch (activeType)
        {
            // 战力比拼
            case 6:
                if ( isSystem == true )
                {
                    textResult = LanguageXml.GetLanguage("发起战力比拼邀请，请在10分钟内尽力提高自己的战力，获胜者将获得丰厚奖励呦！");
                }
                else
                {
                    textResult = LanguageXml.GetLanguage("收到战力比拼邀请，请在10分钟内尽力提高自己的战力，获胜者将获得丰厚奖励呦！");
                }
                break;
            // 悬赏任务
            case 8:
                if ( isSystem == true )
                {
                    textResult = LanguageXml.GetLanguage("您将向另外一位侠客发送一个悬赏帮助邀请，其他玩家点击您的泡泡后可获得一个悬赏令牌，用于免费刷新悬赏任务！");
                }
                else
                {
                    textResult = string.Empty;
                }
                break;
           default:
		
                textResult = string.Empty;
                break;

        }


        // Marking the tip as seen happens here, when the text is fetched, before any arrow is
        // shown. Without ActorInfo nothing is stored, so the tip can appear again.
        if ( textResult != string.Empty && Global.ActorInfo != null )
        {
            int isSystemInt = isSystem ? 1 : 0;

            string keyStr = activeType + "_" + isSystemInt + "_";

            PlayerPrefs.SetString( PAOPAO_TIP + keyStr + Global.ActorInfo.UserID , "1");
        }



        return textResult;
    }

    /// <summary>
    /// 是否显示 教学提示
    /// </summary>
    /// <param name="activeType">Active type.</param>
    bool GetIsShow(uint activeType , bool isSystem)
    {
        int isSystemInt = isSystem ? 1 : 0;
        string keyStr = activeType + "_" + isSystemInt + "_";

        // With no ActorInfo there is no key to check, so the tip counts as unseen.
        if (Global.ActorInfo != null)
        {
            if (PlayerPrefs.HasKey(PAOPAO_TIP + keyStr + Global.ActorInfo.UserID) == true)
            {
                return false;
            }
            return true;
        }

        return true;
    }

    public void ShowTips(BasePaopao p , PaopaoModel info)
    {
        HideTips();
        // Type 1 is passed as isSystem, and this selects both the text and the flag key.
        if ( GetIsShow( info.ActiveType , info.Type == 1 ) == true )
        {
            string txt = GetTips( info.ActiveType , info.Type == 1);

            if ( txt != string.Empty )
            {
                _curTipsArrow = PaopaoArrowView.GetGuideArrowView();
                // The arrow is placed under the bubble's parent at its origin before MoveTo moves
                // it to the bubble's left side.
                _curTipsArrow.transform.parent = p.transform.parent;
                _curTipsArrow.transform.localPosition = Vector3.zero;
                _curTipsArrow.MoveTo(p.gameObject, "left", txt);
            }
        }
    }

    public void HideTips()
    {
        // The arrow is destroyed, but the field keeps the reference. The Unity object truth test
        // is what stops a destroyed arrow from being destroyed twice.
        if (_curTipsArrow)
        {
            GameObject.Destroy(_curTipsArrow.gameObject);
        }

    }
}
