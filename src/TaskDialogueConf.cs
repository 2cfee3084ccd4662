/*
 * Holds the dialogue texts for one task, read as an id followed by five fixed-width strings.
 */
using UnityEngine;

public class TaskDialogueConf
{
    public int taskID;
    public string taskName;
    public string launchDialog;
    public string submitDialog;
    /// <summary>
    /// 戏剧的开场白
    /// </summary>
    public string OperaBeginDialog;
    /// <summary>
    /// 戏剧的结省语
    /// </summary>
    public string OperaEndDialog;

    public TaskDialogueConf() { }

    /// <summary>
    /// The width arguments, from 21 up to 1100, must match the record layout in this order.
    /// </summary>
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out taskID);
        binayUtil.readUTFBytes(out taskName, 21);
        binayUtil.readUTFBytes(out launchDialog, 900);
        binayUtil.readUTFBytes(out submitDialog, 1100);
        binayUtil.readUTFBytes(out OperaBeginDialog, 900);
        binayUtil.readUTFBytes(out OperaEndDialog, 900);
    }
}
