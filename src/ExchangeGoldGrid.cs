/*
 * A row in a diamond-to-coin exchange list that shows the diamond cost, the coins received and a
 * count, and alternates between two backgrounds by row index. GetGrid loads the prefab and adds
 * the component. Awake finds the labels and fills two captions from LanguageXml. Each property
 * setter stores its value and writes it straight into its label, and Clear empties the labels.
 */
using UnityEngine;

public class ExchangeGoldGrid : MonoBehaviour
{
    private UILabel gold;
    private UILabel coin;
    private UILabel tiems;
    private UISprite iconTimes;
    private Transform bg1;
    private Transform bg2;

    private int useDiamand;
    private int getCoin;
    private int timesNum;

    /// <summary>
    /// The row's position in the list; its parity picks the background.
    /// </summary>
    private int currentNum;

    public int CurrentNum
    {
        get
        {
            return currentNum;
        }
        set
        {
            currentNum = value;
            // Even rows show bg01 and odd rows show bg02: rows 0 and 2 get bg01, and row 1 gets
            // bg02.
            if (currentNum % 2 == 0)
            {
                bg1.gameObject.SetActive(true);
                bg2.gameObject.SetActive(false);
            }
                
            else
            {
                bg1.gameObject.SetActive(false);
                bg2.gameObject.SetActive(true);
            }
        }
    }

    public static ExchangeGoldGrid GetGrid()
    {
        // The component is added to the loaded prefab and then returned.
        GameObject go = Main.Instance.StartLoadGrid("ExchangeGoldGrid");
        go.AddComponent<ExchangeGoldGrid>();
        return go.GetComponent<ExchangeGoldGrid>();
    }

    public void Awake()
    {
        gold = CommonUtil.GetComponent<UILabel>(transform, "gold");
        coin = CommonUtil.GetComponent<UILabel>(transform, "coin");
        tiems = transform.Find("times").GetComponent<UILabel>();
        iconTimes = CommonUtil.GetComponent<UISprite>(transform, "iconTimes");

        bg1 = transform.Find("bg01");
        bg2 = transform.Find("bg02");
        // The caption labels are filled from LanguageXml by key.
        transform.Find("tipTxt1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("换取");//换取
        transform.Find("tipTxt2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage ("花费");//花费
    }

    public int UseDiamand
    {
        get { return useDiamand; }
        set {
            useDiamand = value;
            gold.text = useDiamand.ToString();
        }
    }

    public int Coin
    {
        get { return getCoin; }
        set
        {
            getCoin = value;
            coin.text = getCoin.ToString();
        }
    }
    public int TimesNum
    {
        get { return timesNum; }
        set {
            timesNum = value;
            tiems.text = timesNum.ToString();
            // A count of 1 or less hides the count label and its icon. A larger count leaves their
            // active state as it is.
            if(timesNum <= 1)
            {
                iconTimes.gameObject.SetActive(false);
                tiems.gameObject.SetActive(false);
            }
        }
    }

    public void Clear()
    {
        // Only the labels are emptied; the stored values and the background stay as they are.
        gold.text = string.Empty;
        coin.text = string.Empty;
        tiems.text = string.Empty;
    }
}
