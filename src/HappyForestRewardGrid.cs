/*
 * Shows one reward row of the happy forest panel: a damage threshold, a coin amount and one of
 * three buttons. GetGrid loads the prefab and attaches this component, and Awake caches the child
 * widgets, so Awake must have run before any setter touches a label. Callers then set HConf, Type,
 * Index and BtnType. Only BtnType 1 wires a click, and that click sends the claim request carrying
 * Type and Index.
 */
using UnityEngine;

public class HappyForestRewardGrid : MonoBehaviour
{
    private UILabel hurtLabel;
    private UILabel coinNumLabel;
    private UIButton btn0;
    private UIButton btn1;
    private UIButton btn2;

    /// <summary>
    /// Button state: 0 and 2 show a greyed button with no claim handler, and 1 shows the active
    /// claim button.
    /// </summary>
    private int btnType;
    private int type;
    private int _index;
    private int _totalHurt;
    private int _coinNum;

    private HappyForestRewardConf hConf;

    public static HappyForestRewardGrid GetGrid()
    {
        // Loads the grid prefab by name. On an active object, AddComponent runs Awake at once, so
        // the returned component already has its widgets cached.
        GameObject gridGameObject = Main.Instance.StartLoadGrid("HappyRewardGrid");
        gridGameObject.AddComponent<HappyForestRewardGrid>();

        return gridGameObject.GetComponent<HappyForestRewardGrid>();
    }

    public void Awake()
    {
        this.hurtLabel = CommonUtil.GetComponent<UILabel>(this.transform, "hurtLabel");
        this.coinNumLabel = CommonUtil.GetComponent<UILabel>(this.transform, "coinNumLabel");
        this.btn0 = CommonUtil.GetComponent<UIButton>(this.transform, "btn0");
        this.btn1 = CommonUtil.GetComponent<UIButton>(this.transform, "btn1");
        this.btn2 = CommonUtil.GetComponent<UIButton>(this.transform, "btn2");

        // All three buttons start hidden until BtnType picks one to show.
        this.btn0.gameObject.SetActive(false);
        this.btn1.gameObject.SetActive(false);
        this.btn2.gameObject.SetActive(false);

        this.Clear();
    }

    public int Type
    {
        get { return this.type; }
        set { this.type = value; }
    }

    public int BtnType
    {
        get { return this.btnType; }
        set
        {
            this.btnType = value;
            // Each known state makes exactly one button visible. Values other than 0, 1 and 2
            // match no case and leave the buttons as they were.
            switch (this.btnType)
            {
                case 0:
                    this.btn0.gameObject.SetActive(true);
                    this.btn1.gameObject.SetActive(false);
                    this.btn2.gameObject.SetActive(false);

                    // The claim handler is only ever attached to btn1, so states 0 and 2 remove
                    // it.
                    UIEventListener.Get(this.btn1.gameObject).onClick = null;
                    NguiUtil.SetGrey(this.btn0.gameObject, true);
                    break;

                case 1:
                    this.btn0.gameObject.SetActive(false);
                    this.btn1.gameObject.SetActive(true);
                    this.btn2.gameObject.SetActive(false);

                    // Only this state can send a claim. Assigning onClick replaces the delegate
                    // rather than adding to it, so setting the state again does not stack
                    // handlers.
                    UIEventListener.Get(this.btn1.gameObject).onClick = this.onClickGetReward;
                    NguiUtil.SetGrey(this.btn1.gameObject, false);
                    break;

                case 2:
                    this.btn0.gameObject.SetActive(false);
                    this.btn1.gameObject.SetActive(false);
                    this.btn2.gameObject.SetActive(true);

                    UIEventListener.Get(this.btn1.gameObject).onClick = null;
                    NguiUtil.SetGrey(this.btn2.gameObject, true);
                    break;
            }
        }
    }

    public int Index
    {
        get { return this._index; }
        set { this._index = value; }
    }

    public HappyForestRewardConf HConf
    {
        get { return this.hConf; }
        set
        {
            // Copies the config's totalHurt and gold through the setters below so both labels
            // refresh. A null config fails on the first field read.
            this.hConf = value;
            this.TotalHurt = this.hConf.totalHurt;
            this.CoinNum = this.hConf.gold;
        }
    }

    public int TotalHurt
    {
        get { return this._totalHurt; }
        set
        {
            this._totalHurt = value;
            this.hurtLabel.text = this._totalHurt.ToString();
        }
    }

    public int CoinNum
    {
        get { return this._coinNum; }
        set
        {
            this._coinNum = value;
            this.coinNumLabel.text = this._coinNum.ToString();
        }

    }

    private void onClickGetReward(GameObject obj)
    {
        // Sends the claim for this row, identified by the Type and Index the caller assigned. Both
        // are cast to uint for the message.
        ProtoMsg.stReqHapExtraReward_CS protoMsg = new ProtoMsg.stReqHapExtraReward_CS();
        protoMsg.type = (uint)this.type;
        protoMsg.index = (uint)this._index;
        ProtoManager.Send(protoMsg);
    }

    private void showRedPoint()
    {
        RedPoint redPointScript = this.btn1.GetComponent<RedPoint>();

        if (redPointScript != null)
        {
            GameObject.DestroyImmediate(redPointScript);
        }

        if (this.btnType == 1)
        {
            this.btn1.gameObject.AddComponent<RedPoint>();
        }
    }

    public void Clear()
    {
        // Empties only the labels. The stored numbers, config and button state stay as they were.
        this.hurtLabel.text = string.Empty;
        this.coinNumLabel.text = string.Empty;
    }
}
