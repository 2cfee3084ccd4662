/*
 * Shows one invitation row with the inviter's name and level, plus a live countdown when the
 * invite carries an expiry time. Assigning InviteData starts a repeating SetInterval that calls
 * UpdateTime, which rewrites the label on each tick and stops the interval itself once time
 * reaches zero. OnDestroy also clears the interval, so a destroyed row stops ticking. InviteData
 * is an immutable holder filled by its constructor, and InviteType supplies the values matched
 * against its Type.
 */
using ProtoBuf;
using UnityEngine;

/// <summary>
/// 组队邀请信息列表格子
/// </summary>
class TeamInviteGrid : MonoBehaviour
{
    private UILabel infoTxt;
    private GameObject selectGo;
    private InviteData inviteData;
    private bool isSlelct;
    private int time;

    /// <summary>
    /// Suffix shown once the countdown reaches zero, in place of the remaining seconds.
    /// </summary>
    private string PASSED = LanguageXml.GetLanguage("（已过期）");

    public static TeamInviteGrid GetTeamInviteGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("TeamInviteGrid");
        TeamInviteGrid grid = go.AddComponent<TeamInviteGrid>();
        return grid;
    }

    private void Awake()
    {
        infoTxt = transform.Find("infoTxt").gameObject.GetComponent<UILabel>();
        selectGo = transform.Find("select").gameObject;
        // Goes through the setter so the selection marker starts hidden.
        IsSelect = false;
    }

    private void OnDestroy()
    {
        SetInterval.Clear(UpdateTime);
    }

    private void UpdateTime()
    {
        time -= 1;
        string timeTxt = string.Empty;
        if (time <= 0)
        {
            // Reuses OnDestroy only to clear the interval, so the label stays on the expired text.
            OnDestroy();
            timeTxt = PASSED;
        }
        else
        {
            timeTxt = LanguageXml.GetLanguage("（剩余") + time + LanguageXml.GetLanguage("秒）");
        }
        infoTxt.text = inviteData.UserName + " Lv" + inviteData.Level + timeTxt;
    }

    public InviteData InviteData
    {
        get { return inviteData; }
        set
        {
            inviteData = value;
            if (inviteData.Time > 0)
            {
                // Seconds left until the expiry stamp. For Time 1000 at clock 970 this gives 30,
                // and the immediate UpdateTime call drops it to 29 before the first display.
                time = (int)(inviteData.Time - TimeManager.Time);
                if (time > 0)
                {
                    UpdateTime();
                    SetInterval.Start(UpdateTime, 1, true);
                    return;
                }
            }
            // Reached when Time is 0 or already past, so the row shows no countdown suffix.
            infoTxt.text = inviteData.UserName + " Lv" + inviteData.Level;
        }
    }

    public bool IsSelect
    {
        get { return isSlelct; }
        set
        {
            isSlelct = value;
            selectGo.SetActive(isSlelct);
        }
    }
}
///
///组队邀请信息类
///
public class InviteData
{
    private uint type;
    private ulong userId;
    private string userName;
    private uint level;
    private uint time;

    public InviteData(uint type, ulong userId, string userName, uint level, uint time = 0)
    {
        this.type = type;
        this.userId = userId;
        this.userName = userName;
        this.level = level;
        this.time = time;
    }

    public uint Type
    {
        get { return type;}
    }

    public ulong UserId
    {
        get { return userId;}
    }

    public string UserName
    {
        get { return userName; }
    }

    public uint Level
    {
        get { return level; }
    }

    public uint Time
    {
        get { return time;}
    }
}

class InviteType
{
    public const uint INVITE_GANG_MEMBER = 0; // 邀请门派成员
    public const uint INVITE_FRIEND = 1; // 邀请好友
    public const uint AGREE_INVITE = 2; // 接受邀请
}
