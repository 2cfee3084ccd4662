/*
 * Edits a guild flag drawn as a 16 by 16 grid of GangFlagGrid cells, which GangLogo builds under
 * flagSprite from the FlagType passed in as module data. Button selections set the drawing colour,
 * eraser mode or a reset on all the shared cells. Confirming reads each cell's colour index back
 * into a digit string. With type 0 that string is handed back to the guild-create module;
 * otherwise a paid change request goes to the server, and a successful reply updates the actor's
 * stored flag. Closing asks whether to save first, then routes either to OnConfirmFlag or straight
 * back.
 */
using UnityEngine;
using ProtoMsg;

public class GangFlagPanel : AppModule
{
    /// <summary>
    /// OnSelect treats any button-group index other than these two as a colour index.
    /// </summary>
    const int FLUSH = 10;
    const int CLEAR = 11;
    ButtonGroup buttonGroup;
    UISprite flagSprite;
    /// <summary>
    /// The text holds a $num placeholder, which OnConfirmFlag replaces with CHANGE_YB.
    /// </summary>
    string CHANGE_TIPS = LanguageXml.GetLanguage("是否花费$num元宝修改门派标志？");
    const int CHANGE_YB = 100;
    /// <summary>
    /// alert is the save-on-close dialog and changeAlert is the paid-change confirmation; both are
    /// captured from the show callback so their background alpha can be restored later.
    /// </summary>
    Alert alert;
    Alert changeAlert;
    FlagType flagType;
    string gangFlag;
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, OnClose, null);
        flagSprite = this.transform.Find("flagSprite").GetComponent<UISprite>();
        this.transform.Find("btns/btn9/UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("重置");
        this.transform.Find("btns/btn10/UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("橡皮");
        this.transform.Find("randLogoBtn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("随机");
        this.transform.Find("confirmBtn/UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");

        buttonGroup = new ButtonGroup();
        buttonGroup.OnSelect = OnSelect;
        buttonGroup.AddBtnByGroup(this.transform.Find("btns").gameObject, CLEAR);

        UIEventListener.Get(this.transform.Find("randLogoBtn").gameObject).onClick = OnRandLogo;
        UIEventListener.Get(this.transform.Find("confirmBtn").gameObject).onClick = OnConfirmFlag;
    }

    protected override void OnShow()
    {
        // data must be a FlagType, because its type and flag drive every later handler.
        flagType = data as FlagType;
        gangFlag = flagType.flag;
        // Drawn without delay, so all 256 cells exist when this returns and the other handlers can
        // walk the full list.
        GangLogo.DrawFlagWithSprite(flagSprite, gangFlag, 1.9f);
    }

    protected override void OnHide()
    {
        // The cells live in GangLogo's static list, so they are destroyed here rather than with
        // the panel.
        GangLogo.DestroyGangLogo();
        buttonGroup.Dispose();
        buttonGroup = null;
    }

    protected override void OnClose()
    {
        // The background is dimmed to 0.2 while the dialog is open; OK saves through
        // OnConfirmFlag, and cancel leaves without saving.
        Alert.Show(LanguageXml.GetLanguage("是否保存当前绘制的门派标志？"), OnOkClick, OnCancleClick, "", "", "", false, false, null, false, (at) => {
            alert = at;
            alert.SetAlertBgAlpha(0.2f);
        });
    }

    void OnSelect(int index)
    {
        if (index == FLUSH)
        {
            FlushLogo();
        }
        else if (index == CLEAR)
        {
            // Eraser mode: touched cells clear instead of painting.
            foreach (GangFlagGrid grid in GangLogo.gangFlagGridList)
            {
                grid.SetIsClear = true;
            }
        }
        else
        {
            foreach (GangFlagGrid grid in GangLogo.gangFlagGridList)
            {
                // Eraser mode is turned off before the colour is set, so picking a colour after
                // using the eraser paints again.
                grid.SetIsClear = false;
                grid.SetDrawColorIndex = index;
            }
        }
    }

    void FlushLogo()
    {
        foreach (GangFlagGrid grid in GangLogo.gangFlagGridList)
        {
            grid.SetIsClear = false;
            // Empties every cell and leaves eraser mode off.
            grid.Clear();
        }
    }

    /// // 保存并关闭
    void OnOkClick()
    {
        alert.SetAlertBgAlpha(1);
        OnConfirmFlag(null);
    }

    /// // 直接关闭
    void OnCancleClick()
    {
        if (alert != null)
        {
            alert.SetAlertBgAlpha(1);
        }
        // Type 0 returns to creation with gangFlag as last set, whether on show, by randomising or
        // by a confirm, rather than the current drawing.
        if (flagType.type == 0)
        {
            ModuleManager.Show(ModuleEnum.UI_GUILD_CREATE, gangFlag);
        }
        else
        {
            ModuleManager.Show(ModuleEnum.UI_GUILD_INFO);
        }
    }

    void OnRandLogo(GameObject go)
    {
        // Fewer than MAX_GRIDS cells means the list is still being filled, so randomising is
        // refused; UpdateGangLogo indexes all 256 cells.
        if (GangLogo.gangFlagGridList.Count < GangLogo.MAX_GRIDS)
        {
           PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在创建，请稍后！"),1.5f);
        }
        else 
        {
            FlushLogo();
            // GetRandLogo never returns a string equal to the current flag.
            gangFlag = GangLogo.GetRandLogo(gangFlag);
            GangLogo.UpdateGangLogo(gangFlag);
        }

    }

    void OnConfirmFlag(GameObject go)
    {
        bool isFirstFlag = true;
        // Rebuilt from the cells in list order, row by row: each CurColorIndex is appended, so a
        // cell at colour 3 adds "3" and an empty cell adds "0".
        gangFlag = "";
        foreach (GangFlagGrid grid in GangLogo.gangFlagGridList)
        {
            if (grid.CurColorIndex != 0)
            {
                isFirstFlag = false;
            }
            gangFlag += grid.CurColorIndex;
        }

        // If every cell is still 0, nothing has been drawn and the empty-flag message is shown.
        if (isFirstFlag)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("门派标志不能为空！"), 1.5f);
        }
        else if (flagType.type == 0)
        {
            ModuleManager.Show(ModuleEnum.UI_GUILD_CREATE, gangFlag);
        }
        else
        {
            // The balance is checked locally before prompting; a result of 1 in OnChangeFlag shows
            // the same top-up prompt.
            if (Global.ActorInfo.Diamand < CHANGE_YB)
            {
                Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
            }
            else
            {
                Alert.Show(LanguageXml.GetLanguage(CHANGE_TIPS).Replace("$num", CHANGE_YB.ToString()), OnConfirm, OnCancle, "", "", "", false, false, null, false, (at) => {
                    changeAlert = at;
                    if(alert !=  null){
                        alert.SetAlertBgAlpha(0.2f); 
                    }
                });
            }
        }
        Debug.Log("FlagColorIndexes:" + gangFlag);
    }

    void OnConfirm()
    {
        ByteArray ba = new ByteArray();
        ba.WriteUTFBytes(gangFlag, 257);
        // The listener is registered before sending so the reply is not missed; OnChangeFlag
        // removes it after one reply.
        SocketManager.AddCmdListener(6510u, OnChangeFlag);
        SocketManager.Send(6509u, ba);
        changeAlert.SetAlertBgAlpha(1);
    }

    void OnCancle()
    {
        changeAlert.SetAlertBgAlpha(1);
    }

    void OnChangeFlag(BaseEvent be)
    {
        // Removed first so each request handles exactly one reply.
        SocketManager.RemoveCmdListener(6510u, OnChangeFlag);
        SocketEvent se = be as SocketEvent;
        // The result byte reads, going by the messages shown, 0 for success, 1 for not enough
        // currency and 2 for not the leader; any other value shows nothing.
        uint result = se.Data.ReadUnsignedByte();
        if (result == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("门派标志修改成功！"), 1.5f);
            // The local copy changes only on success, and it takes the same string that OnConfirm
            // sent.
            Global.ActorInfo.GuildFlag = gangFlag;
            ModuleManager.Show(ModuleEnum.UI_GUILD_INFO);
        }
        else if (result == 1)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
        else if (result == 2)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有掌门才可以修改！"), 1.5f);
        }
    }
}

/// <summary>
/// Passed to GangFlagPanel: type 0 means the flag belongs to a guild being created, and any other
/// value edits an existing guild's flag. flag is the digit string to draw.
/// </summary>
class FlagType
{
    public int type;
    public string flag;
}
