/*
 * Drives the faction-combat result screen from the shared FCDWinOrLose singleton. OnAwake looks up
 * each widget by its path under this transform, blanks the reward slots, localizes the fixed
 * captions and makes the continue button call Hide. Each OnShow reads CurrentWinOrLose.
 * RefreshWinOrLose picks the result sprite, writes the matching reward list from FactionCombatXml
 * into CurrentBonus and fills the reward slots from it. RefreshInfo fills names, logos, scores,
 * destroy rates and the points gained. CurrentWinOrLose must be set before the module is shown,
 * since both refresh methods read its fields directly.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;


public class FactionCombatWinOrLose : AppModule
{
    private UISprite Result;
    private UILabel LeftName;
    private UILabel RightName;
    private UITexture LeftIcon;
    private UITexture RightIcon;
    private UILabel LeftPoints;
    private UILabel RightPoints;
    private UILabel LeftDestroy;
    private UILabel RightDestroy;
    private UILabel BonusPoints;
    private UIButton BtnContinue;
    /// <summary>
    /// Parallel lists filled in OnAwake with four slots each; index i in BONUSICONS and BONUSNUM
    /// belongs to the same reward slot, so both must keep the same length and order.
    /// </summary>
    private List<UITexture> BONUSICONS = new List<UITexture>();
    private List<UILabel> BONUSNUM = new List<UILabel>();


    /// <summary>
    /// Values match the is_win code in CurrentWinOrLose: 1 win, 2 lose, 3 draw.
    /// </summary>
    public enum aa : int
    {
        Win = 1,
        Lose = 2,
        Draw = 3,
    }

    protected override void OnAwake()
    {
        Result = this.transform.Find("Result").gameObject.GetComponent<UISprite>();
        LeftName = this.transform.Find("Top/Left/Name").gameObject.GetComponent<UILabel>();
        RightName = this.transform.Find("Top/Right/Name").gameObject.GetComponent<UILabel>();
        LeftIcon = this.transform.Find("Top/Left/Icon").gameObject.GetComponent<UITexture>();
        RightIcon = this.transform.Find("Top/Right/Icon").gameObject.GetComponent<UITexture>();        
        LeftPoints = this.transform.Find("Points/Left").gameObject.GetComponent<UILabel>();
        RightPoints = this.transform.Find("Points/Right").gameObject.GetComponent<UILabel>();
        LeftDestroy = this.transform.Find("Destroy/Left").gameObject.GetComponent<UILabel>();
        RightDestroy = this.transform.Find("Destroy/Right").gameObject.GetComponent<UILabel>();

        BONUSICONS.Add(this.transform.Find("Bonus/Bonus1/Icon1").gameObject.GetComponent<UITexture>());
        BONUSICONS.Add(this.transform.Find("Bonus/Bonus2/Icon2").gameObject.GetComponent<UITexture>()); 
        BONUSICONS.Add(this.transform.Find("Bonus/Bonus3/Icon3").gameObject.GetComponent<UITexture>());        
        BONUSICONS.Add(this.transform.Find("Bonus/Bonus4/Icon4").gameObject.GetComponent<UITexture>());
        BONUSNUM.Add(this.transform.Find("Bonus/Bonus1/Num").gameObject.GetComponent<UILabel>());
        BONUSNUM.Add(this.transform.Find("Bonus/Bonus2/Num").gameObject.GetComponent<UILabel>());
        BONUSNUM.Add(this.transform.Find("Bonus/Bonus3/Num").gameObject.GetComponent<UILabel>());
        BONUSNUM.Add(this.transform.Find("Bonus/Bonus4/Num").gameObject.GetComponent<UILabel>());

        // Starts every reward slot blank; each show blanks again the slots beyond the reward count.
        for (int i = 0; i < BONUSICONS.Count; i++)
        {
            BONUSICONS[i].mainTexture = null;
            BONUSNUM[i].text = string.Empty;
        }

        BonusPoints = this.transform.Find("Bonus/Bonus5/Points").gameObject.GetComponent<UILabel>();
        BtnContinue = this.transform.Find("BtnContinue").gameObject.GetComponent<UIButton>();
        // Clicking continue only hides this module.
        EventDelegate.Add(BtnContinue.onClick, Hide);

        this.transform.Find("Points/Points").GetComponent<UILabel>().text = LanguageXml.GetLanguage("总积分");
        this.transform.Find("Destroy/Destroy").GetComponent<UILabel>().text = LanguageXml.GetLanguage("总摧毁率");
        this.transform.Find("Bonus/Title").GetComponent<UILabel>().text = LanguageXml.GetLanguage("战利品");
        this.transform.Find("BtnContinue/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("继续战斗");
    }

    protected override void OnShow()
    {
        RefreshWinOrLose();
        RefreshInfo();
    }

    protected override void OnHide()
    {

    }

    /// <summary>
    /// 胜败平
    /// </summary>
    private void RefreshWinOrLose()
    {

        // is_win is cast to aa; a value outside 1 to 3 falls to the default case, which uses the
        // draw rewards but leaves Result's sprite as it was.
        int cid = (int)SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.is_win;
        switch ((aa)cid)
        {
            case aa.Win:
                Result.spriteName = "victory";
                // CurrentBonus lives on the singleton, so the reward list chosen here is the one
                // the slot loop below reads.
                SingletonInstance<FCDWinOrLose>.Instance.CurrentBonus = SingletonInstance<FactionCombatXml>.Instance.WinBonus;
                break;
            case aa.Lose:
                Result.spriteName = "fail";
                SingletonInstance<FCDWinOrLose>.Instance.CurrentBonus = SingletonInstance<FactionCombatXml>.Instance.LoseBonus;
                break;
            case aa.Draw:
                Result.spriteName = "ping";
                SingletonInstance<FCDWinOrLose>.Instance.CurrentBonus = SingletonInstance<FactionCombatXml>.Instance.DrawBonus;
                break;
            default:
                SingletonInstance<FCDWinOrLose>.Instance.CurrentBonus = SingletonInstance<FactionCombatXml>.Instance.DrawBonus;
                break;
        }


        // Fills as many slots as there are rewards, up to four. With two rewards, slots 0 and 1
        // get an icon and count, and slots 2 and 3 are blanked so they keep nothing from an
        // earlier show. Rewards past the fourth are not shown.
        for (int i = 0; i < BONUSICONS.Count; i++)
        {
            if (i < SingletonInstance<FCDWinOrLose>.Instance.CurrentBonus.Count)
            {
                var _bonus = SingletonInstance<FCDWinOrLose>.Instance.CurrentBonus[i];
                // The texture is copied into a local because the for loop's i is one variable
                // shared by all callbacks; the local keeps each asynchronous load bound to its own
                // slot.
                UITexture Icon = BONUSICONS[i];
                // The count text, for example x5, is set at once, while the texture arrives later
                // through the callback.
                BONUSNUM[i].text = "x" + _bonus.Count.ToString();
                TextureLoader.Load(AssetUtil.GetItemIconUrl(_bonus.Icon), (texture) =>
                {
                    Icon.mainTexture = texture;
                });
            }
            else
            {
                BONUSICONS[i].mainTexture = null;
                BONUSNUM[i].text = string.Empty;
            }
        }
    }

    private void RefreshInfo()
    {
        LeftName.text = SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.lhs_name;
        // An empty right-side name is replaced by a localized placeholder.
        if (!SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.rhs_name.Equals(string.Empty))
        {
            RightName.text = SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.rhs_name;
        }
        else
        {
            RightName.text = LanguageXml.GetLanguage("(空)");
        }        
        // Each icon draws its own side's logo: the left icon gets lhs_logo and the right icon gets
        // rhs_logo.
        GangLogo.DrawLogoWithTexture(LeftIcon, SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.lhs_logo, 1.2f);
        GangLogo.DrawLogoWithTexture(RightIcon, SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.rhs_logo, 1.2f);
        // Mirrors the right logo horizontally by negating whatever X scale it currently has.
        RightIcon.transform.localScale = new Vector3(RightIcon.transform.localScale.x * -1, RightIcon.transform.localScale.y, RightIcon.transform.localScale.z);
        LeftPoints.text = SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.lhs_score.ToString();
        RightPoints.text = SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.rhs_score.ToString();
        // Destroy rates are shown as the number plus a percent sign, so 75 becomes 75%.
        LeftDestroy.text = SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.lhs_destory.ToString() + "%";
        RightDestroy.text = SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.rhs_destory.ToString() + "%";
        // Only the single score field is shown as the gained faction-war points, after a localized
        // prefix.
        BonusPoints.text = LanguageXml.GetLanguage("门派战积分: +") + SingletonInstance<FCDWinOrLose>.Instance.CurrentWinOrLose.score.ToString();
    }
}
