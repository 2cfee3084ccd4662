/*
 * Maps a treasure-map item to a building id, sends the hero toward that building, and later claims
 * the reward. seekCangBaoTu must run first, because it records the item id that getReward sends.
 * getReward registers a one-shot listener that removes itself, reads four unsigned ints and acts
 * on the first one.
 */
using UnityEngine;

public class CangBaotuManager
{
    public int currentSeekID;
    private BuildConf jiGuanConf;

    public ItemInfo cangBaoTuInfo;

    private static CangBaotuManager _instance;
    public static CangBaotuManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new CangBaotuManager();
            return _instance;
        }
    }

    public void seekCangBaoTu(int CangBaoTuID)
    {
        seekCangBaoTuId = CangBaoTuID;
        currentSeekID = itemID2JiGuanID(CangBaoTuID);
        jiGuanConf = ConfigManager.Instance.getBuildConfByID(currentSeekID);
        BuildManager.Instance.seekBuild(currentSeekID);
    }

    private int itemID2JiGuanID(int itemID)
    {
        ItemConf itemConf = ConfigManager.Instance.getItemByID(itemID);
        // Only the last decimal digit of the item id is kept. For example, item 37 of type 6010
        // yields 1400007; any other type yields 0.
        int lastNumber = itemID % 10;

        if (itemConf.Type == 6010) //潜龙图
        {
            return 1400000 + lastNumber;
        }
        else if (itemConf.Type == 6012) //龙脉图
        {
            return 1410000 + lastNumber;
        }
        return 0;
    }

    private int seekCangBaoTuId;

    public void getReward()
    {
        SocketManager.AddCmdListener(6698u, onCmd6698);
        SocketManager.Send(6697u, seekCangBaoTuId);
        // Clears the hero's target build as soon as the request is sent, before any reply.
        PlayerManager.Instance.HeroPlayer.TargetBuildId = 0;
    }

    private void onCmd6698(BaseEvent obj)
    {
        SocketManager.RemoveCmdListener(6698u, onCmd6698);
        SocketEvent se = obj as SocketEvent;
        ByteArray ba = se.Data;

        int type = (int)ba.ReadUnsignedInt();
        int typeData = (int)ba.ReadUnsignedInt();
        int itemType = (int)ba.ReadUnsignedInt();
        int itemCount = (int)ba.ReadUnsignedInt();

        // Type 0 starts the battle for fuben typeData, 1 shows itemType:itemCount, and 2 shows a
        // notice; other values do nothing. Popups run on the next frame.
        switch (type)
        {
            case 0:
                FubenConf fbConf = ConfigManager.Instance.fubenMap[typeData];
                BattleAIManager.BattleStart(fbConf.ID,1);
                break;
            case 1:
                string str = itemType + ":" + itemCount;
                Main.RunInNextFrame(() => { PopGetItem.ShowPopItem(str); });
                break;
            case 2:
                Main.RunInNextFrame(() => { PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("生成传送门"), 1.5f); });
                break;
        }
    }


}
