/*
 * A single row of the faction-combat player ranking. It caches its child widgets, holds one player
 * score record, and shows or hides itself with an alpha tween. A list owner stores a record with
 * Insert, or clears it with null, then places the row with LinkTo or PushItem and calls Refresh.
 * Refresh either fades the row in and fills its labels, or fades it out and deactivates it once
 * the tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactionCombatInfoItem : MonoBehaviour
{
    /// <summary>
    /// Rank number shown in the Num label; the page sets it when it creates the row.
    /// </summary>
    private int m_NumID;
    public int NumID
    {
        get { return m_NumID; }
        set { m_NumID = value; }
    }

    // Update UI ■■■■■■■■■■■■■■■■■■■■■■■
    private UIWidget Body;
    private TweenAlpha Alpher;

    public UILabel Num;           // 序號
    public UILabel PlayerName;    // 玩家姓名

    public List<UISprite> STARS = new List<UISprite>();

    public UILabel Info1;         // 沒攻過的提示
    public UILabel Info2;         // 攻過的皇宮
    public UILabel Points;        // 積分
    
    void Awake()
    {
        Body            = gameObject.GetComponent<UIWidget>();
        // The TweenAlpha on TRoot fades all of the row's visible content; resetting it here makes
        // the first PlayForward start from the tween's beginning value.
        Alpher          = transform.Find("TRoot").gameObject.GetComponent<TweenAlpha>();

        Alpher.ResetToBeginning();

        Num             = transform.Find("TRoot/Num"        ).gameObject.GetComponent<UILabel>();
        PlayerName      = transform.Find("TRoot/PlayerName" ).gameObject.GetComponent<UILabel>();
        Points          = transform.Find("TRoot/Points"     ).gameObject.GetComponent<UILabel>();
        Info1           = transform.Find("TRoot/Info1"      ).gameObject.GetComponent<UILabel>();
        Info2           = transform.Find("TRoot/Info2"      ).gameObject.GetComponent<UILabel>();
        // Stars are looked up in order Star1 to Star3, so STARS[0] is the first star.
        STARS.Add(transform.Find("TRoot/Info2/Star1").gameObject.GetComponent<UISprite>());
        STARS.Add(transform.Find("TRoot/Info2/Star2").gameObject.GetComponent<UISprite>());
        STARS.Add(transform.Find("TRoot/Info2/Star3").gameObject.GetComponent<UISprite>());
    }

    /// <summary> 將 Item 跟著往下推 </summary>
    public void PushItem(FactionCombatInfoItem target, float Height)
    {
        // Places the target Height units below this row in local space, e.g. a row at y=0 with
        // Height 65 puts the target at y=-65.
        target.transform.localPosition = transform.localPosition + Vector3.down * Height;
    }

    private ProtoMsg.stNewGBUserScore DATA;

    /// <summary> 將資料送進物件裡面 </summary>
    public void Insert(ProtoMsg.stNewGBUserScore data)
    {
        // Passing null marks the row as empty, so the next Refresh fades it out instead of filling
        // it.
        DATA = data;
    }

    /// <summary> 將 Item 跟著 指定插件 移動 </summary>
    public void LinkTo(FactionCombatInfoItem Parent, float Height)
    {
        transform.localPosition = Parent.transform.localPosition + Vector3.down * Height;
    }

    /// <summary>
    /// Deactivation callback, registered only while a fade-out is pending.
    /// </summary>
    private EventDelegate CLOSE;

    public void Refresh(float _delay)
    {
        if (DATA != null)
        {
            Open();
            // Removing the pending Close first stops a fade-out that finishes after this fade-in
            // from deactivating a row that now has data.
            if (CLOSE != null) Alpher.RemoveOnFinished(CLOSE);
            Alpher.PlayForward();

            RefreshUI();
        }
        else
        {
            CLOSE = new EventDelegate(Close);
            Alpher.AddOnFinished(CLOSE);

            // PlayReverse fades back to the tween's start value, and Close runs when that
            // finishes.
            Alpher.PlayReverse();
        }
    }

    /// <summary> 更新 UI </summary>
    private void RefreshUI()
    {
        if (DATA != null)
        {
            Num .text = NumID.ToString();
            PlayerName.text = DATA.name;

            Points.text = DATA.score.ToString();

            // A room of 0 means the player has not attacked yet, so the hint label is shown; any
            // other value is a key into the room table for the room name.
            if (DATA.room == 0)
            {
                Info1.text = LanguageXml.GetLanguage("尚未进攻");
                Info1.gameObject.SetActive(true);
                Info2.gameObject.SetActive(false);
            }
            else
            {
                Info1.gameObject.SetActive(false);
                Info2.text = SingletonInstance<FactionCombatXml>.Instance.ROOM[DATA.room].RoomName;
                Info2.gameObject.SetActive(true);
            }
        }
    }

    /// <summary> 打開 </summary>
    private void Open()
    {
        gameObject.SetActive(true);
    }

    /// <summary> 關閉 </summary>
    private void Close()
    {
        // Unregisters itself so that later fade-ins do not trigger deactivation.
        Alpher.RemoveOnFinished(CLOSE);
        gameObject.SetActive(false);
    }
}
