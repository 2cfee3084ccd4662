/*
 * Runs the guild donation panel, where the player gives gold or yb to the guild. Setup caches the
 * labels, wires the three buttons and fills the static texts. OnShow registers three socket
 * listeners, requests the donation info with command 40638 and refreshes the player's own
 * balances; OnHide clears the pending hide timer and removes the same listeners. The 40638 reply
 * is kept in cmd_40638, and both donate handlers read it, so it must have arrived before a donate
 * click. A donate click sends 6502, and a zero Result in the 6503 reply briefly shows the "+N"
 * labels.
 */
using System;
using UnityEngine;

public class GuildInfoDonatePage
{
    private Transform transform;
    private Cmd_40638 cmd_40638;
    private UILabel contributeLabel;
    private UILabel guildMoneyLabel;
    private UILabel goldLabel;
    private UILabel diamandLabel;
    private UILabel goldCountTxt;
    private UILabel ybCountTxt;
    private UILabel addContributeTxt;
    private UILabel addMoneyTxt;
    private GameObject goldBtnGo;
    private GameObject ybBtnGo;

    public void Setup(Transform tran)
    {
        transform = tran;
        goldLabel = transform.Find("goldContribute/goldLabel").gameObject.GetComponent<UILabel>();
        diamandLabel = transform.Find("ybContribute/diamandLabel").gameObject.GetComponent<UILabel>();
        contributeLabel = transform.Find("contributeLabel").gameObject.GetComponent<UILabel>();
        guildMoneyLabel = transform.Find("guildMoneyLabel").gameObject.GetComponent<UILabel>();
        goldCountTxt = transform.Find("goldContribute/countTxt").GetComponent<UILabel>();
        ybCountTxt = transform.Find("ybContribute/countTxt").GetComponent<UILabel>();
        addContributeTxt = transform.Find("addContributeTxt").GetComponent<UILabel>();
        addMoneyTxt = transform.Find("addMoneyTxt").GetComponent<UILabel>();
        // The two "+N" labels start hidden and appear only after a successful donation reply.
        HideAddTxt();

        goldBtnGo = transform.Find("goldContribute/goldSprite").gameObject;
        ybBtnGo = transform.Find("ybContribute/diamandSprite").gameObject;
        UIEventListener.Get(goldBtnGo).onClick = OnGoldClick;
        UIEventListener.Get(ybBtnGo).onClick = OnDiamandClick;
        UIEventListener.Get(transform.Find("donateRankSprite").gameObject).onClick = OnDonateRankClick;

        // These labels show the per-donation amount taken from GuildXml, the same value that the
        // click handlers send and compare against the balance.
        transform.Find("goldContribute/goldMaxTxt").GetComponent<UILabel>().text = GuildXml.Instance.MinDonateGold.ToString();
        transform.Find("ybContribute/ybMaxTxt").GetComponent<UILabel>().text = GuildXml.Instance.MinDonateYb.ToString();
        transform.Find("UILabel_24").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("30000铜钱=10门派资金+10门派贡献\n30元宝=30门派资金+30门派贡献");
        transform.Find("donateRankSprite/UILabel_34").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("捐献排名");
        transform.Find("UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我的贡献：");
        transform.Find("UILabel_19").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派资金：");
        transform.Find("goldContribute/UILabel_16").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前拥有：");
        transform.Find("goldContribute/UILabel_17").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每日捐献：");
        transform.Find("goldContribute/goldSprite/UILabel_14").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("捐献");
        transform.Find("ybContribute/UILabel_16").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("当前拥有：");
        transform.Find("ybContribute/UILabel_17").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每日捐献：");
        transform.Find("ybContribute/diamandSprite/UILabel_15").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("捐献");
        transform.Find("ybContribute/UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日剩余次数：");
        transform.Find("ybContribute/UILabel_19").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每次捐献30元宝，次数随门派等级与VIP等级变化");
        transform.Find("goldContribute/UILabel_18").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("今日剩余次数：");
        transform.Find("goldContribute/UILabel_19").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每次捐献30000铜钱，次数随门派等级与VIP等级变化");
    }

    public void OnShow()
    {
        transform.gameObject.SetActive(true);
        // Listeners are added before the request below, so the 40638 reply is handled when it
        // arrives; OnHide must remove exactly these three.
        SocketManager.AddCmdListener(6155u, OnCmd_6155);
        SocketManager.AddCmdListener(6503u, OnCmd_6503);
        SocketManager.AddCmdListener((uint)Command.GUILD_DONAT_INF_40638, OnCmd_40638);

        // The info request carries six zero values; its reply fills cmd_40638 through OnCmd_40638.
        SocketManager.Send((uint)Command.GUILD_DONAT_INF_40638, new object[] { 0, 0, 0, 0, 0, 0 });
        RefreshBase();
    }

    public void OnHide()
    {
        // Cancels a pending hide so HideAddTxt does not run after the page is closed.
        SetTimeout.Clear(HideAddTxt);
        SocketManager.RemoveCmdListener(6155u, OnCmd_6155);
        SocketManager.RemoveCmdListener(6503u, OnCmd_6503);
        SocketManager.RemoveCmdListener((uint)Command.GUILD_DONAT_INF_40638, OnCmd_40638);
        transform.gameObject.SetActive(false);
    }

    private void ShowAddTxt()
    {
        addContributeTxt.gameObject.SetActive(true);
        addMoneyTxt.gameObject.SetActive(true);
        UpdateAddTxtPos();
        // Clears any earlier pending hide before starting a new one-second one, so a second
        // success within that second does not leave an older timer running.
        SetTimeout.Clear(HideAddTxt);
        SetTimeout.Start(HideAddTxt, 1f, true);
    }

    private void HideAddTxt()
    {
        addContributeTxt.gameObject.SetActive(false);
        addMoneyTxt.gameObject.SetActive(false);
    }

    private void UpdateAddTxtPos()
    {
        // The text sits 18 units right of the label's end at a fixed y of 480; for example, a
        // label at x 100 with width 60 puts the "+N" at x 178.
        addContributeTxt.transform.localPosition = new Vector3(contributeLabel.transform.localPosition.x + contributeLabel.width + 18, 480);
        addMoneyTxt.transform.localPosition = new Vector3(guildMoneyLabel.transform.localPosition.x + guildMoneyLabel.width + 18, 480);
    }

    private void OnGoldClick(GameObject obj)
    {
        // Donations run out only when the donated count equals the max; with goldDonatCount 3 and
        // goldMaxCount 3 the popup shows and nothing is sent.
        if (cmd_40638.goldDonatCount == cmd_40638.goldMaxCount)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日铜币捐献次数已用完！"), 1.5f);
        }
        else if (Global.ActorInfo.Gold < GuildXml.Instance.MinDonateGold)
        {
            // When AppType.YAO_YI_YAO is open, the alert offers to open that module; otherwise a
            // plain shortage popup appears.
            if (AppOpenManager.Contains((int)AppType.YAO_YI_YAO))
            {
                Alert.Show(LanguageXml.GetLanguage("铜币不足，是否前往摇一摇快速获得铜币？"), delegate { ModuleManager.Show(ModuleEnum.UI_YAOYIYAO); });
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("铜币不足！"), 1.5f);
            }
        }
        else
        {
            // The text is set before sending, so it is already in place when a successful 6503
            // reply calls ShowAddTxt.
            addContributeTxt.text = addMoneyTxt.text = "+" + GuildXml.Instance.DonateGoldResult;
            // The trailing byte 0 marks a gold donation; OnDiamandClick sends 1 with the yb
            // amount.
            SocketManager.Send(6502u, new object[] { GuildXml.Instance.MinDonateGold, (byte)0 });
        }

    }

    private void OnDiamandClick(GameObject obj)
    {
        if (cmd_40638.ybDonatCount == cmd_40638.ybMaxCount)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("今日元宝捐献次数已用完！"), 1.5f);
        }
        else if (Global.ActorInfo.Diamand < GuildXml.Instance.MinDonateYb)
        {
            // A yb shortage goes straight to an alert whose confirm action is PayManager.Pay.
            Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
        }
        else
        {
            addContributeTxt.text = addMoneyTxt.text = "+" + GuildXml.Instance.DonateYbResult;
            SocketManager.Send(6502u, new object[] { GuildXml.Instance.MinDonateYb, (byte)1 });
        }
    }

    private void OnDonateRankClick(GameObject obj)
    {
        ModuleManager.Show(ModuleEnum.UI_GUILD_DONATE_RANK_PANEL);
    }

    private void OnCmd_6155(BaseEvent e)
    {
        // Each 6155 message rereads the balances and sends another 6541 request.
        RefreshBase();
    }

    private void OnCmd_6503(BaseEvent e)
    {
        SocketEvent queueEvent = e as SocketEvent;
        Cmd_6503 cmd = new Cmd_6503(queueEvent.Data);
        // Result 0 shows the floating gains; any other value shows the error text taken from the
        // reply.
        if (cmd.Result == 0) ShowAddTxt();
        else PopGetItem.ShowSimplePop(cmd.GetError(), 1.5f);
    }

    private void OnCmd_40638(BaseEvent e)
    {
        SocketEvent queueEvent = e as SocketEvent;
        cmd_40638 = new Cmd_40638(queueEvent.Data);
        contributeLabel.text = cmd_40638.MyContribute.ToString();
        guildMoneyLabel.text = cmd_40638.GuildMoney.ToString();
        // Shows remaining over max; for example, max 5 with 2 donated gives "3/5".
        goldCountTxt.text = (cmd_40638.goldMaxCount - cmd_40638.goldDonatCount) + "/" + cmd_40638.goldMaxCount;
        ybCountTxt.text = (cmd_40638.ybMaxCount - cmd_40638.ybDonatCount) + "/" + cmd_40638.ybMaxCount;
    }

    private void RefreshBase()
    {
        goldLabel.text = Global.ActorInfo.Gold.ToString();
        diamandLabel.text = Global.ActorInfo.Diamand.ToString();
        // Sends 6541 with no arguments on every call, both from OnShow and on each 6155 message.
        SocketManager.Send(6541u, new object[] { });
    }

}
