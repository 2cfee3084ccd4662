/*
 * Drives one row of a season faction ranking list. It caches its child widgets once, holds one
 * RankData entry, and on Refresh either shows the row and fills its labels or fades it out and
 * then deactivates it. The ranking pages set the entry (Insert(null) clears it), place rows with
 * SetTo and LinkTo, and then call Refresh. The TweenAlpha on TRoot is used for both the fade in
 * and the fade out.
 */
using UnityEngine;

public class FactionCombatRankOfSeasonItem : MonoBehaviour {

    /// <summary>
    /// Ranks 1 to 3 get a sprite badge in RefreshUI; any other rank value takes the default case
    /// and is shown as a number.
    /// </summary>
    public enum RANK
    {
        None = 0,
        /// <summary>
        /// 1.
        /// </summary>
        Num1 = 1,
        /// <summary>
        /// 2.
        /// </summary>
        Num2 = 2,
        /// <summary>
        /// 3.
        /// </summary>
        Num3 = 3
    }

    #region Private
    int m_NumID = 0;
    UIWidget Body;
    TweenAlpha Alpher;
    /// <summary>
    /// Null means the row has no entry, and Refresh then fades the row out instead of filling it.
    /// </summary>
    RankOfSeasonManager.RankData m_Data = null;
    UISprite RankIcon;
    UILabel RankNum;
    UILabel FactionName;
    UILabel Level;
    UITexture FactionIcon;
    UILabel Points;
    /// <summary>
    /// Kept so that Close can remove the same delegate instance it was registered as from the
    /// tween's finish callbacks.
    /// </summary>
    EventDelegate CLOSE;
    #endregion

    #region Protected
    #endregion

    #region Public
    #endregion

    public int NumID { get { return m_NumID; } set { m_NumID = value; } }
    public RankOfSeasonManager.RankData DATA { get { return m_Data; } set { m_Data = value; } }

    /// <summary>
    /// Finds the widgets by fixed paths under TRoot, so the row prefab must have Rank, Rank/Num,
    /// FactionName, Level, FactionIcon and Points there, and a TweenAlpha on TRoot.
    /// ResetToBeginning puts the fade at its start value.
    /// </summary>
    void Awake()
    {
        Body = this.gameObject.GetComponent<UIWidget>();
        RankIcon = transform.Find("TRoot/Rank").gameObject.GetComponent<UISprite>();
        RankNum = transform.Find("TRoot/Rank/Num").gameObject.GetComponent<UILabel>();
        FactionName = transform.Find("TRoot/FactionName").gameObject.GetComponent<UILabel>();
        Level = transform.Find("TRoot/Level").gameObject.GetComponent<UILabel>();
        FactionIcon = transform.Find("TRoot/FactionIcon").gameObject.GetComponent<UITexture>();
        Points = transform.Find("TRoot/Points").gameObject.GetComponent<UILabel>();
        Alpher = transform.Find("TRoot").gameObject.GetComponent<TweenAlpha>();
        Alpher.ResetToBeginning();
    }

    /// <summary>
    /// Places target one Height below this row; LinkTo does the same from the other side.
    /// </summary>
    public void PushItem(FactionCombatRankOfSeasonItem target, float Height)
    {
        target.transform.localPosition = this.transform.localPosition + (Vector3.down * Height);
    }

    public void LinkTo(FactionCombatRankOfSeasonItem Parent, float Height)
    {
        this.transform.localPosition = Parent.transform.localPosition + (Vector3.down * Height);
    }

    public void SetTo(Vector3 position)
    {
        this.transform.localPosition = position;
    }

    public void Insert(RankOfSeasonManager.RankData data)
    {
        DATA = data;
    }

    /// <summary>
    /// With data, the object is activated before the fade-in is played, because a tween on an
    /// inactive object does not advance. Without data, Close runs only once the reverse fade has
    /// finished.
    /// </summary>
    public void Refresh(float _delay)
    {
        if (DATA != null)
        {
            Open();
            Alpher.PlayForward();
            RefreshUI();
        }
        else
        {
            CLOSE = new EventDelegate(Close);
            Alpher.AddOnFinished(CLOSE);
            Alpher.PlayReverse();
        }
    }

    void RefreshUI()
    {
        // The int rank is cast to RANK. A rank of 4, for example, matches no named member, so it
        // takes the default branch, which writes "4" into RankNum and hides the icon.
        RANK TYPE = (RANK)DATA.rank;
        switch (TYPE)
        {
            // Rank 0 only logs an error and leaves the badge widgets as they were, while the
            // labels below are still filled.
            case RANK.None:
                Debug.LogError(LanguageXml.GetLanguage("什么鬼？？？"));
                break;
            case RANK.Num1:
                RankIcon.spriteName = "j";
                RankIcon.enabled = true;
                RankNum.enabled = false;
                break;
            case RANK.Num2:
                RankIcon.spriteName = "y";
                RankIcon.enabled = true;
                RankNum.enabled = false;
                break;
            case RANK.Num3:
                RankIcon.spriteName = "t";
                RankIcon.enabled = true;
                RankNum.enabled = false;
                break;
            default:
                RankNum.text = DATA.rank.ToString();
                RankIcon.enabled = false;
                RankNum.enabled = true;
                break;
        }
        FactionName.text = DATA.name;
        Level.text = DATA.data;
        GangLogo.DrawLogoWithTexture(FactionIcon, DATA.logo, 1.2f);
        Points.text = DATA.value.ToString();
    }

    void Open()
    {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called by the tween when the reverse fade completes. Removing CLOSE first stops it from
    /// firing again the next time the same tween finishes.
    /// </summary>
    void Close()
    {
        Alpher.RemoveOnFinished(CLOSE);
        this.gameObject.SetActive(false);
    }
}
