/*
 * Reads a flag and a list of item ID and count pairs from a _6197 message. When the flag is
 * nonzero and a scene is loaded, it shows a bubble alert for each configured item on the scene's
 * UI layer.
 */
using UnityEngine;

public class CmdListener_6197
{
    public CmdListener_6197()
    {
    }

    public static void Setup()
    {
        SocketManager.AddCmdListener(SocketCmdEnum._6197, onCmd6197);
    }

    static void onCmd6197(BaseEvent be)
    {
        SocketEvent sEvent = (SocketEvent)be;
        ByteArray data = sEvent.Data;
        uint flag = data.ReadUnsignedInt();
        uint count = data.ReadUnsignedInt();

        // A count of 0 reads nothing more and shows nothing.
        for (int i = 0; i < count; i++)
        {
            // Every pair is read even when it is skipped, so the read position stays aligned for
            // the next pair.
            int itemId = (int)data.ReadUnsignedInt();
            uint itemNum = data.ReadUnsignedInt();
            ItemConf itemConf = ConfigManager.Instance.getItemByID(itemId);
            if (itemConf != null)
            {
                if (flag == 0)
                {
                    continue;
                }
                if (SceneManager.Instance.Scene != null)
                {
                    PaopaoAlert alert = PaopaoAlert.GetItem();
                    alert.iconID = (uint)itemId;
                    alert.Text = LanguageXml.GetLanguage("你已经领取泡泡奖励：") + itemConf.Name + " x" + itemNum;
                    alert.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                    alert.transform.localPosition = Vector3.zero;
					alert.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
                }
            }

        }
    }
}
