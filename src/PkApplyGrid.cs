/*
 * List row for one incoming challenge invite. The panel assigns UserInviteInfo, which starts a
 * per-row countdown. The countdown rewrites the name, level and remaining-time label until it
 * reaches zero, then shows the expired text.
 */
using UnityEngine;
using ProtoMsg;

/// <summary>
/// 挑战邀请的玩家列表项
/// </summary>
class PkApplyGrid : MonoBehaviour
{
    //国际化取本地文字
    private string PASSED = LanguageXml.GetLanguage("（已过期）");

    private UILabel infoTxt;
    private GameObject selectGo;
    private UserInviteInfo userInviteInfo;
    private bool isSlelct = false;
    /// <summary>
    /// Seconds left, seeded from lsec and decremented by UpdateTime.
    /// </summary>
    private int time = 0;

    

    public static PkApplyGrid GetPkApplyGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("TeamInviteGrid");
        PkApplyGrid panel = go.AddComponent<PkApplyGrid>();
        return panel;
    }

    void Awake()
    {
        this.infoTxt = transform.Find("infoTxt").gameObject.GetComponent<UILabel>();
        this.selectGo = transform.Find("select").gameObject;
        this.IsSelect = false;
    }

    void OnDestroy()
    {
        // Stops the repeating UpdateTime timer; UpdateTime also calls this when the countdown
        // ends.
        SetInterval.Clear(UpdateTime);
    }

    private void UpdateTime()
    {
        // Decrements before drawing, so lsec 5 first shows 4 seconds left, then 3, and so on down
        // to the expired text at 0.
        time--;
        //国际化分离
        string temp = string.Empty;
        if (time <= 0)
        {
            this.OnDestroy();
            temp = PASSED;
        }
        else
        {
            temp = LanguageXml.GetLanguage("（剩余") + time + LanguageXml.GetLanguage("秒）");
        }
        this.infoTxt.text = userInviteInfo.name + " Lv" + userInviteInfo.level + temp ;

    }

    public UserInviteInfo UserInviteInfo
    {
        get { return userInviteInfo; }
        set 
        { 
            userInviteInfo = value;

            this.time = (int)userInviteInfo.lsec;
            // Invites with no time left show the expired text at once and start no timer.
            if (time > 0)
            {
                this.UpdateTime();
                SetInterval.Start(UpdateTime, 1);
            }
            else
            {
                this.infoTxt.text = userInviteInfo.name + " Lv" + userInviteInfo.level + PASSED;
            }
        }
    }

    public bool IsSelect
    {
        get { return isSlelct; }
        set 
        { 
            isSlelct = value;
            this.selectGo.SetActive(this.isSlelct);
        }
    }

}
