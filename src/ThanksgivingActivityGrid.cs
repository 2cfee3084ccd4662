/*
 * Displays one reward row of the thanksgiving activity, extending SevenDaysRewardGrid. Setting
 * Data shows or hides the row, picks the button and state label from the entry's status, and
 * builds a coloured "desc (current/target)" label from the config model. It also fills the reward
 * item list. The get button requests the reward for the entry's sub type and index. The go button
 * dispatches on act_type to a scene, module or payment, then passes the type on to the base
 * handling.
 */
using System;
using UnityEngine;
using ProtoMsg;

public class ThanksgivingActivityGrid : SevenDaysRewardGrid
{
    /// <summary>
    /// Entries with sub_type 0 count as login tasks: their go button is greyed out, because there
    /// is nowhere to go.
    /// </summary>
    private const int LOGIN = 0;

    private stHkContent data;

    public stHkContent Data
    {
        get { return data; }
        set
        {
            // A null value only hides the row; the previous data stays in the field.
            if (value == null)
            {
                gameObject.SetActive(false);
                return;
            }

            data = value;
            gameObject.SetActive(true);

            // Both buttons are hidden and the go button is re-enabled first, so rows that are
            // reused for other entries start clean.
            goBtn.SetActive(false);
            getBtn.SetActive(false);
            NguiUtil.SetGreyAndBoxCollider(goBtn, false);
            
			string strState = string.Empty;
            // NO shows the go button (greyed for login tasks), GET shows the get button, and
            // GETTED shows a greyed go button. Any other status leaves both buttons hidden and the
            // label empty.
            if (value.status == ThanksActivityState.NO)
            {
                if (value.sub_type == LOGIN)
                {
					strState = LanguageXml.GetLanguage("未达成");
                    NguiUtil.SetGreyAndBoxCollider(goBtn, true);
                }
                else
                {
					strState = LanguageXml.GetLanguage("前往");
                }
                goBtn.SetActive(true);
            }
            else if (value.status == ThanksActivityState.GET)
            {
				strState = LanguageXml.GetLanguage("领取");
                getBtn.SetActive(true);
            }
            else if (value.status == ThanksActivityState.GETTED)
            {
				strState = LanguageXml.GetLanguage("已领取");
                goBtn.SetActive(true);
                NguiUtil.SetGreyAndBoxCollider(goBtn, true);
            }
            stateTxt.text = strState;

			ThanksgivingActivityModel model = SingletonInstance<ThanksgivingActivityXml2>.Instance.GetThanksgivingActivityModel2(ThanksgivingActivityProxy.Instance.ActivityInfo.type_class, value.sub_type, value.act_type, value.act_index);
			// The five listed types show a total of 1; every other type shows the model's
			// targetValue. For example, value 3 with targetValue 10 gives "(3/10)". The
			// [RRGGBB]…[-] pairs are NGUI colour markup.
			int totalValue = 1;
			if(model.type != (uint)EJINBIAN.EJINBIAN_TYPE_FIRST_RECHARGE 
				&& model.type != (uint)EJINBIAN.EJINBIAN_TYPE_TODAY_RECHARGE
				&& model.type != (uint)EJINBIAN.EJINBIAN_TYPE_SUPPLY_ARENA
				&& model.type != (uint)EJINBIAN.EJINBIAN_TYPE_ALL_AREAN
				&& model.type != (uint)EJINBIAN.EJINBIAN_TYPE_FREE_GOLD)
			{
				totalValue = model.targetValue;
			}
			nameTxt.text = "[FFDC28]" + model.desc + "[-][FFFFFF](" + value.value + "/" + totalValue + ")[-]";

			UpdateItemList(model.itemList2);
        }
    }

    protected override void GetReward()
    {
        ThanksgivingActivityProxy.Instance.ReqGetReward(data.sub_type, data.act_index);
    }

    protected override void GoCompleteTarget(GameObject go)
    {
        CompleteTarget(data.act_type);
    }

    /// <summary>
    /// The recruit, team-dungeon and weapon branches first check that the app is open; if it is
    /// not, they show the app's not-open tip for 1.5 s. The base handling runs after every branch.
    /// </summary>
    protected override void CompleteTarget(uint type)
    {
		if(type == (uint)EJINBIAN.EJINBIAN_TYPE_27_HEROS || type == (uint)EJINBIAN.EJINBIAN_TYPE_7_HEROS ) 
		{
			// 招募
			int appId = (int)APP_TYPE.APP_TYPE_RECRUIT;
		    if(AppOpenManager.Contains(appId) == true)
		    {
		    	SceneManager.Instance.Load(40000, SceneEnum.RECRUIT);
		    }
			else
			{
				PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(appId),1.5f);	
			}
		}
        else if (type == (uint)EJINBIAN.EJINBIAN_TYPE_PVE_FUBEN)
        {
			// 副本
            ModuleManager.Show(ModuleEnum.UI_FUBEN);
        }
		else if (type == (uint)EJINBIAN.EJINBIAN_TYPE_MULTI_FUBEN)
        {
            int appId = (int)APP_TYPE.APP_TYPE_TEAMFUBEN;
            if (AppOpenManager.Contains(appId) == true)
            {
			    // 组队副本
			    ModuleManager.Show(ModuleEnum.UI_TEAM_FUBEN_PANEL);
            }
            else
            {
                PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(appId), 1.5f);
            }
        }
		else if (type == (uint)EJINBIAN.EJINBIAN_TYPE_WUQIJIANG)
        {
            int appId = (int)APP_TYPE.APP_TYPE_WUQIJIANG;
            if (AppOpenManager.Contains(appId) == true)
            {
			    // 武器降
			    ModuleManager.Show(ModuleEnum.UI_SecretBook);
            }
            else
            {
				PopGetItem.ShowSimplePop(AppOpenManager.GetAppNotOpenTips(appId), 1.5f);
            }
        }
        else if (type == (uint)EJINBIAN.EJINBIAN_TYPE_DAILY_RECHARGE)
        {
			// 每日充值 充值
            PayManager.Pay();
        }
        
        base.CompleteTarget(type);
    }
}

/// <summary>
/// Adds COMMON = -1 to the inherited reward states.
/// </summary>
public class ThanksActivityState : SevenDaysRewardState
{
    public const int COMMON = -1;
}
