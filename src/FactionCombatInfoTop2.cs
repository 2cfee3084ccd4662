/*
 * Shows the two opposing factions side by side, each with a logo and a name taken from
 * FCDInfo.CurrentTotal. The lhs fields go to the Left child and the rhs fields to the Right child.
 * Awake caches the four widgets and Refresh fills them each time it is called.
 */
using UnityEngine;

public class FactionCombatInfoTop2 : FactionCombatInfoTop
{
    private UITexture LeftIcon;
    private UILabel LeftName;

    private UITexture RightIcon;
    private UILabel RightName;

    void Awake()
    {
        LeftIcon    = transform.Find("Left/Icon").gameObject.GetComponent<UITexture>();
        LeftName    = transform.Find("Left/Name").gameObject.GetComponent<UILabel>();

        RightIcon   = transform.Find("Right/Icon").gameObject.GetComponent<UITexture>();
        RightName   = transform.Find("Right/Name").gameObject.GetComponent<UILabel>();
    }

    /// <summary> 打開 </summary>
    public override void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary> 關閉 </summary>
    public override void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary> 更新 </summary>
    public override void Refresh()
    {
        // Both logos use the same 1.2 factor as the single-faction header.
        GangLogo.DrawLogoWithTexture(LeftIcon, SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_logo, 1.2f);
        LeftName.text = SingletonInstance<FCDInfo>.Instance.CurrentTotal.lhs_name;

        GangLogo.DrawLogoWithTexture(RightIcon, SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_logo, 1.2f);
        RightName.text = SingletonInstance<FCDInfo>.Instance.CurrentTotal.rhs_name;
    }
}
