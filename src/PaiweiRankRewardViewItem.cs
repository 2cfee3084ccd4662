/*
 * One row of the ranked reward table, which is redrawn whenever PaiweiRankRewardItem is set. Rows
 * whose item2Count is 0 or less are hidden. Other rows show both counts, and the rank column shows
 * a medal sprite for start ranks 1 to 3 or text for any other start rank.
 */
using UnityEngine;

public class PaiweiRankRewardViewItem : MonoBehaviour {

    public UILabel coinTxt;
    public UILabel zjbTxt;
    public UISprite first;
    public UISprite second;
    public UISprite third;
    public UILabel rankTxt;
    private PaiweiRankRewardItem paiweiRankRewardItem;

    public PaiweiRankRewardItem PaiweiRankRewardItem
    {
        get
        {
            return paiweiRankRewardItem;
        }
        set
        {
            paiweiRankRewardItem = value;
            // A count of zero or less hides the whole row, and none of the other fields are
            // applied.
            if (paiweiRankRewardItem.item2Count <= 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                coinTxt.text = paiweiRankRewardItem.item1Count.ToString();
                zjbTxt.text = paiweiRankRewardItem.item2Count.ToString();
                // Ranks 1 to 3 each show their own medal and hide the text. The checks use only
                // startRankIndex.
                if (paiweiRankRewardItem.startRankIndex == 1)
                {
                    first.gameObject.SetActive(true);
                    second.gameObject.SetActive(false);
                    third.gameObject.SetActive(false);
                    rankTxt.gameObject.SetActive(false);
                }
                else if (paiweiRankRewardItem.startRankIndex == 2)
                {
                    first.gameObject.SetActive(false);
                    second.gameObject.SetActive(true);
                    third.gameObject.SetActive(false);
                    rankTxt.gameObject.SetActive(false);
                }
                else if (paiweiRankRewardItem.startRankIndex == 3)
                {
                    first.gameObject.SetActive(false);
                    second.gameObject.SetActive(false);
                    third.gameObject.SetActive(true);
                    rankTxt.gameObject.SetActive(false);
                }
                else
                {
                    // All medals are hidden and the text is shown for every other start rank.
                    first.gameObject.SetActive(false);
                    second.gameObject.SetActive(false);
                    third.gameObject.SetActive(false);
                    rankTxt.gameObject.SetActive(true);
                    // A start rank up to 10 shows the start rank alone, and endRankIndex is
                    // ignored. A start rank of 10000 or more shows a localized label. Anything in
                    // between shows a range, so start 11 and end 20 gives "11-20".
                    if (paiweiRankRewardItem.startRankIndex <= 10)
                    {
                        rankTxt.text = paiweiRankRewardItem.startRankIndex.ToString();
                    }
                    else if (paiweiRankRewardItem.startRankIndex >= 10000)
                    {
                        rankTxt.text = LanguageXml.GetLanguage("万名以外");
                    }
                    else
                    {
                        rankTxt.text = paiweiRankRewardItem.startRankIndex + "-" + paiweiRankRewardItem.endRankIndex;
                    }
                }
            }
        }
    }
}
