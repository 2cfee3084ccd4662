using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoMsg;

/// <summary>
/// The camp tui team script.
/// </summary>
public class CampTuiTeamScript : MonoBehaviour 
{
    /// <summary>
    /// The label.
    /// </summary>
    private UILabel label;

    /// <summary>
    /// The label_ time.
    /// </summary>
    private UILabel label_Time;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // Registers itself with the controller the same way the sign-up panel does; the last
        // instance to wake wins.
        CampTuiController.campTuiTeam = this;
        label = CommonUtil.GetComponent<UILabel>(transform, "Label_info");
        label_Time = CommonUtil.GetComponent<UILabel>(transform, "Label_Time");

        UIEventListener.Get(transform.Find("Button").gameObject).onClick = Hide;
    }

    /// <summary>
    /// Show this instance.
    /// </summary>
    public void Show()
    {
        label.text = LanguageXml.GetLanguage("当前等候队列") + CampTuiController.teamPos + LanguageXml.GetLanguage("人");
        // The same teamPos value is shown as both the queue count and the seconds figure.
        label_Time.text = CampTuiController.teamPos.ToString() + LanguageXml.GetLanguage("秒");

        UpdateTeam();
    }

    /// <summary>
    /// Updates the team.
    /// </summary>
    public void UpdateTeam()
    {
        SetInterval.Start(Show, 1f, true);
    }

    /// <summary>
    /// Hide the specified go.
    /// </summary>
    /// <param name="go">Go.</param>
    public void Hide(GameObject go)
    {
        gameObject.SetActive(false);
        // Clears the repeating Show call so the hidden panel stops updating.
        SetInterval.Clear(Show);

    }
}
