using System;
using ProtoMsg;

/// <summary>
/// Buying stamina with ingots: the price of the next purchase of the day comes from the
/// "phypower_sale" rows (BuyPowerXML, keyed by the purchase count); the player confirms, then
/// stReqBuyPhyPower_CS goes out and stRetBuyPhyPower_SC answers (its global listener shows the
/// errors and stores the count).
/// </summary>
public class PowerManager
{
    /// <summary>
    /// Item table Type of the stamina pills that can be used instead of buying.
    /// </summary>
    public const int TILI_ITEM_TYPE = 1007;

    static private Action onBought;

    static public void Buy(Action onComplete = null, Action onCancel = null)
    {
        int time = (int)Global.ActorInfo.BuyPowerTime + 1;
        BuyPowerConf conf = BuyPowerXML.GetConf(time);
        if (conf == null)
        {
            Alarm.Show(LanguageXml.GetLanguage("今天的购买次数已用完！"));
            if (onCancel != null)
            {
                onCancel();
            }
            return;
        }

        string msg = LanguageXml.GetLanguage("是否花费") + conf.cost + LanguageXml.GetLanguage("元宝购买") + conf.addPower + LanguageXml.GetLanguage("点体力？") + "\n" + LanguageXml.GetLanguage("今日已购买次数：") + (time - 1);
        Alert.Show(msg, () =>
        {
            onBought = onComplete;
            ProtoManager.AddMsgListener<stRetBuyPhyPower_SC>(OnBuyResult);
            ProtoManager.Send(new stReqBuyPhyPower_CS());
        }, onCancel);
    }

    static private void OnBuyResult(BaseEvent e)
    {
        ProtoManager.RemoveMsgListener<stRetBuyPhyPower_SC>(OnBuyResult);
        stRetBuyPhyPower_SC data = ((ProtoEvent)e).GetData<stRetBuyPhyPower_SC>();
        Action callback = onBought;
        onBought = null;
        if (data.ret == BUY_PHYPOWER_ER.B_PHYPOWER_SUCESS && callback != null)
        {
            callback();
        }
    }
}
