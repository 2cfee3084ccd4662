using UnityEngine;

/// <summary>
/// Difficulty picker popup. Its buttons send the chosen mode to the server with command 6627. The
/// reply on command 6628 either stores the mode or, on 0, sends a separate proto request, and in
/// both cases the popup hides.
/// </summary>
class ModeSelectorAlert : MonoBehaviour
{
    GameObject normalModeBtn;
    GameObject hardModeBtn;

    private UILabel tipTxt1;
    private UILabel tipTxt2;
    private UILabel tipTxt3;
    private UILabel tipTxt4;

    private UILabel btnTxt1;
    private UILabel btnTxt2;

    private UILabel titleTxt;


    /// <summary>
    /// Level threshold for hard mode. Show and OnSelectHardMode both compare against it, so the
    /// greyed look and the click check agree.
    /// </summary>
    private readonly int openHardModeLv = 40;


	void Awake () 
    {
        normalModeBtn = transform.FindChild("btn_nd1").gameObject;
        hardModeBtn = transform.FindChild("btn_nd2").gameObject;

        UIEventListener.Get(normalModeBtn).onClick = OnSelectNormalMode;
        UIEventListener.Get(hardModeBtn).onClick = OnSelectHardMode;

        // The listener is added in Awake and removed in OnDestroy, so it stays registered while
        // the popup is hidden.
        SocketManager.AddCmdListener(6628u, OnCmd_6628);


        tipTxt1 = transform.FindChild("txt1").GetComponent<UILabel>();
        tipTxt1.text = LanguageXml.GetLanguage("等级需达到");

        tipTxt2 = transform.FindChild("txt2").GetComponent<UILabel>();
        tipTxt2.text = LanguageXml.GetLanguage("40级");

        tipTxt3 = transform.FindChild("Label1").GetComponent<UILabel>();
        tipTxt4 = transform.FindChild("Label2").GetComponent<UILabel>();

        tipTxt3.text = LanguageXml.GetLanguage("友情提示：" + "\u000b");
        tipTxt4.text = LanguageXml.GetLanguage("副本难度选择后将无法更改，困难难度下有机率掉落更好的侠客碎片。");
        



        btnTxt1 = normalModeBtn.GetComponentInChildren<UILabel>();
        btnTxt2 = hardModeBtn.GetComponentInChildren<UILabel>();

        btnTxt1.text = LanguageXml.GetLanguage("普通");
        btnTxt2.text = LanguageXml.GetLanguage("困难");

        titleTxt = transform.FindChild("UISprite_6/UILabel_0").GetComponent<UILabel>();
        titleTxt.text = LanguageXml.GetLanguage("难度选择");
	}




    /// <summary>
    /// Must run after Awake, since it uses the button and labels cached there. For example, at
    /// level 39 (below 40) the hard button turns grey and the two requirement labels show; at level
    /// 40 the grey is cleared and the labels hide.
    /// </summary>
    public void Show()
    {

        gameObject.SetActive(true);

        if (Global.ActorInfo.Level < openHardModeLv)
        {
            NguiUtil.SetGrey(hardModeBtn, true);
            tipTxt1.gameObject.SetActive(true);
            tipTxt2.gameObject.SetActive(true);
        }
        else
        {
            NguiUtil.SetGrey(hardModeBtn, false);
            tipTxt1.gameObject.SetActive(false);
            tipTxt2.gameObject.SetActive(false);
        }
    }



    void OnSelectHardMode(GameObject go)
    {
        // Greying only changes the look, so the level is checked again here before sending; below
        // the threshold a simple popup message shows instead.
        if (Global.ActorInfo.Level >= openHardModeLv)
        {
            ByteArray byteArray = new ByteArray();
            // The payload is one unsigned int: 2 for hard, 1 for normal.
            byteArray.WriteUnsignedInt(2u);
            SocketManager.Send(6627u, byteArray);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("困难模式40级开启"), 1.5f);
        }


    }
    void OnSelectNormalMode(GameObject go)
    {
        ByteArray byteArray = new ByteArray();
        byteArray.WriteUnsignedInt(1u);
        SocketManager.Send(6627u, byteArray);
    }



    /// <summary>
    /// Casts the event to SocketEvent and reads the mode as the first unsigned int of its data.
    /// </summary>
    void OnCmd_6628(BaseEvent obj)
    {
        SocketEvent ev = (SocketEvent)obj;

        uint mode = ev.Data.ReadUnsignedInt();

        // mode is unsigned, so this runs only for 0. Any other value is the mode the server set,
        // 1 for normal and 2 for hard as in the request.
        if (mode <= 0u)
        {
            var pak = new ProtoMsg.stReqXiuLianUI_CS();
            ProtoManager.Send(pak);
        }
        else
        {
            YouLingMainPanel.modeType.Value = (YoulingModeType)mode;
        }

        this.Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }



    void OnDestroy()
    {
        SocketManager.RemoveCmdListener(6628u, OnCmd_6628);

        // Drops the click delegates that Awake set on the two buttons.
        UIEventListener.Get(normalModeBtn).onClick = null;
        UIEventListener.Get(hardModeBtn).onClick = null;
    }
}
