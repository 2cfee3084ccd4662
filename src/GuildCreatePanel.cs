/*
 * Runs the guild creation screen: the player types or randomises a name, sees the flag texture and
 * creation cost, and can open GangFlagPanel to edit the flag. The flag digit string is kept as
 * module data, and GangFlagPanel shows this module again with the edited string. Creating checks
 * the name and the balance, asks for confirmation in a dialog, then sends the name and flag.
 * OnCmd_6501 stores the new guild on the actor on success and opens the guild info screen.
 */
using UnityEngine;
using System.Text;

public class GuildCreatePanel : AppModule
{
    /// <summary>
    /// A byte limit on the UTF-8 encoded name, not a character count.
    /// </summary>
    const uint GANG_NAME_MAX_LEN = 21;
    UIInput inputLabel;
    UITexture flagTexture;
    UILabel costTxt;
    string INIT_NAME = LanguageXml.GetLanguage("请输入门派名称");
    Alert alert;

    /// <summary>
    /// Static, so the typed name survives closing and reopening this panel, such as the trip out to
    /// GangFlagPanel and back.
    /// </summary>
    static string gangName = string.Empty;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, OnHideClick, null);

        inputLabel = CommonUtil.GetComponent<UIInput>(this.transform, "inputLabel");
        flagTexture = CommonUtil.GetComponent<UITexture>(this.transform, "flagTexture");
        costTxt = CommonUtil.GetComponent<UILabel>(this.transform, "costTxt");
        costTxt.text = SingletonInstance<GuildXml>.Instance.CreateYb.ToString();
        // The cost text turns red when the balance is below CreateYb, and yellow otherwise.
        costTxt.color = Global.ActorInfo.Diamand < SingletonInstance<GuildXml>.Instance.CreateYb ? new Color(1f, 0, 0) : new Color(1f, 1f, 0);

        // An empty name is shown as the placeholder text.
        gangName = gangName == string.Empty ? INIT_NAME : gangName;
        this.transform.Find("inputLabel").GetComponent<UILabel>().text = gangName;
        inputLabel.value = gangName;
        EventDelegate.Add(inputLabel.onChange, OnNameChange);

        UIEventListener.Get(this.transform.Find("randomNameBtn").gameObject).onClick = OnRandomNameClick;
        UIEventListener.Get(flagTexture.gameObject).onClick = OnChangeFlagClick;
        UIEventListener.Get(this.transform.Find("changeFlagBtn").gameObject).onClick = OnChangeFlagClick;
        UIEventListener.Get(this.transform.Find("createSprite").gameObject).onClick = OnCreateClick;

        this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("创建门派");
        this.transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派名称：");
        this.transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派标志：");
        this.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("消耗：");
        this.transform.Find("UILabel_5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("修改");
        this.transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
    }

    protected override void OnShow()
    {
        if (data == null)
        {
            // With no flag passed in, a random logo is chosen and stored as data, so later sends
            // and the flag editor use it.
            data = GangLogo.GetRandLogo();
        }
        GangLogo.DrawLogoWithTexture(flagTexture, data as string, 1.2f);
        SocketManager.AddCmdListener(6501u, OnCmd_6501);
    }

    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(6501u, OnCmd_6501);
    }

    void OnCmd_6501(BaseEvent e)
    {
        SocketEvent se = e as SocketEvent;
        Cmd_6501 ret = new Cmd_6501(se.Data);
        if (ret.Result == 0)
        {
            // Only result 0 updates the actor; the flag saved is the data string shown on this
            // panel.
            Global.ActorInfo.GuildID = ret.GuildID;
            Global.ActorInfo.GuildName = ret.GuildName;
            Global.ActorInfo.GuildJob = 3u;
            Global.ActorInfo.GuildFlag = data as string;
            ModuleManager.Show(ModuleEnum.UI_GUILD_INFO);
        }
        else
        {
            PopGetItem.ShowSimplePop(ret.GetError(), 1.5f);
        }
    }

    void OnHideClick()
    {
        Hide();
        if(alert != null){
            alert.Hide();
        }
        // Closing returns to the guild list.
        ModuleManager.Show(ModuleEnum.UI_GUILD_LIST);
    }

    void OnNameChange()
    {
        // The placeholder counts as empty, so typing starts from a blank name.
        string temp = inputLabel.value == INIT_NAME ? string.Empty : inputLabel.value;
        // Most Chinese characters take 3 bytes in UTF-8, so 7 fit within 21 bytes; an eighth (24
        // bytes) is refused by dropping the last character.
        if (Encoding.UTF8.GetBytes(temp).Length > GANG_NAME_MAX_LEN)
        {
            inputLabel.value = temp.Substring(0, temp.Length - 1);
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("输入的门派名称过长！"), 1.5f);
        }
        else
        {
            inputLabel.value = temp;
            gangName = temp;
        }
    }

    void OnRandomNameClick(GameObject go)
    {
        gangName = SingletonInstance<ConfigManager>.Instance.RandomGangName;
        inputLabel.value = gangName;
    }

    void OnChangeFlagClick(GameObject go)
    {
        // Editing the flag requires the creation cost to be affordable.
        if (Global.ActorInfo.Diamand < SingletonInstance<GuildXml>.Instance.CreateYb)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
        else
        {
            FlagType ft = new FlagType();
            // Type 0 makes GangFlagPanel return here with the edited string.
            ft.type = 0;
            ft.flag = data as string;
            ModuleManager.Show(ModuleEnum.UI_GANG_FLAG_PANEL, ft);
        }
    }

    void OnCreateClick(GameObject obj)
    {
        gangName = inputLabel.value;

        // Repeats the checks from OnNameChange, because the value can also be set by the
        // random-name button.
        if (gangName == INIT_NAME || gangName == string.Empty)
        {
            PopGetItem.ShowSimplePop(INIT_NAME, 1.5f);
        }
        else if (Encoding.UTF8.GetBytes(gangName).Length > GANG_NAME_MAX_LEN)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("输入的门派名称过长！"), 1.5f);
        }
        else if (Global.ActorInfo.Diamand < SingletonInstance<GuildXml>.Instance.CreateYb)
        {
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }else if (alert == null)
        {
            // Opens only when no confirm dialog is already up; alert is set in this callback and
            // cleared by OnCancleClick.
            Alert.Show(LanguageXml.GetLanguage("是否确定花费") + SingletonInstance<GuildXml>.Instance.CreateYb + LanguageXml.GetLanguage("元宝创建门派？"), OnOkClick, OnCancleClick, "", "", "", false, false, null, false, (at) =>
            {
                alert = at;
                alert.SetAlertBgAlpha(0.2f);
            });
        }
    }

    void OnOkClick()
    { 
        ByteArray ba = new ByteArray();
        // The name and the flag are written in that order, with length arguments 33 and 257.
        ba.WriteUTFBytes(gangName, 33);
        ba.WriteUTFBytes(data as string, 257);
        SocketManager.Send(6500u, ba);

        // Reuses the cancel path to restore the background alpha and clear alert, which lets a
        // later confirm open.
        OnCancleClick();
    }

    void OnCancleClick()
    {
        alert.SetAlertBgAlpha(1f);
        // Cleared so OnCreateClick can open the dialog again.
        alert = null;
    }
}
