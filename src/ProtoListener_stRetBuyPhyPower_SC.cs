/*
 * Handles the result of a stamina purchase. The count sent by the server is stored whatever the
 * outcome. Failures show a message chosen by the return code, and a currency shortage offers
 * PayManager.Pay through Alert.
 */
using UnityEngine;
using ProtoMsg;

public class ProtoListener_stRetBuyPhyPower_SC
{
    public ProtoListener_stRetBuyPhyPower_SC() { }

    public static void Setup()
    {
        ProtoManager.AddMsgListener<stRetBuyPhyPower_SC>(OnData);
    }

    static void OnData(BaseEvent e)
    {
        ProtoEvent evt = (ProtoEvent)e;

        stRetBuyPhyPower_SC data = evt.GetData<stRetBuyPhyPower_SC>();
        // Set before the result check, so the stored count follows the server even when the
        // purchase fails.
        Global.ActorInfo.BuyPowerTime = data.count;
        // A successful purchase shows nothing from this handler.
        if (data.ret != BUY_PHYPOWER_ER.B_PHYPOWER_SUCESS)
        {
            switch (data.ret)
            {
                case BUY_PHYPOWER_ER.B_PHYPOWER_LACK_YB:
                    // Alert is used here with PayManager.Pay as its callback, while the other
                    // codes use Alarm with no callback.
                    Alert.Show(LanguageXml.GetLanguage("元宝不足，是否前往充值？"), PayManager.Pay);
                    break;
                case BUY_PHYPOWER_ER.B_PHYPOWER_LACK_COUNT:
                    Alarm.Show(LanguageXml.GetLanguage("今天的购买次数已用完！"));
                    break;
                case BUY_PHYPOWER_ER.B_PHYPOWER_FULL:
                    Alarm.Show(LanguageXml.GetLanguage("体力值已满！"));
                    break;
                case BUY_PHYPOWER_ER.B_PHYPOWER_SYS:
                    Alarm.Show(LanguageXml.GetLanguage("其他错误！"));
                    break;
                // Unlisted failure codes show no message.
                default:
                    break;
            }
        }
    }
}
