/*
 * Parses tower-floor records: a 33-byte name of the player holding the top floor, then five 2-byte
 * values widened to uint, all read-only afterwards.
 */
using UnityEngine;

public class Cmd_6516 {
    private string maxFloorOfPassPlayer;
    private uint playerSex;

    private uint maxFloorHistroy;
    private uint maxFloorToday;
    
    private uint myMaxFloorToday;
    private uint myHistroyMaxFloor;

    public Cmd_6516(ByteArray data)
    {
        maxFloorOfPassPlayer = data.ReadUTFBytes(33);
        maxFloorHistroy = data.ReadUnsignedShort();
        maxFloorToday = data.ReadUnsignedShort();        
        myMaxFloorToday = data.ReadUnsignedShort();
        // Sex is the fourth short on the wire, between today's own best and the own historical
        // best, not in its field's declared position.
        playerSex = data.ReadUnsignedShort();
        myHistroyMaxFloor = data.ReadUnsignedShort();
    }

    public string MaxFloorOfPassPlayer {
		get {
			return maxFloorOfPassPlayer;
		}
	}
    public uint PlayerSex
    {
        get
        {
            return playerSex;
        }
    }

    public uint MaxFloorHistroy {
		get {
			return maxFloorHistroy;
		}
	}

    public uint MaxFloorToday
    {
		get {
			return maxFloorToday;
		}
	}

    public uint MyMaxFloorToday
    {
		get {
			return myMaxFloorToday;
		}
	}

    public uint MyHistroyMaxFloor
    {
		get {
			return myHistroyMaxFloor;
		}
	}
}
