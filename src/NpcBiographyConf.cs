/*
 * Holds one NPC biography row, read in order from the binary reader. The order is NPC id, name and
 * biography name (size 32 each), biography id, then story and reward (size 64 each) and the
 * introduction (size 128).
 */
using UnityEngine;

public class NpcBiographyConf {
    public int npcID;  //NPC全局数值ID
    public string npcName;  //NPC显示名称
    public string biographyName;    //人物小传名称
    public int biographyID; //人物小传的ID
    public string story;   //专属故事
    public string reward;     //专属奖励
    public string npcIntr;       //NPC介绍

    public NpcBiographyConf() {
    }

    public void Read(byte[] bytes, BinayUtil binayUtil) {
        binayUtil.readUnsignedInt(out npcID);
        binayUtil.readUTFBytes(out npcName, 32);
        binayUtil.readUTFBytes(out biographyName, 32);
        binayUtil.readUnsignedInt(out biographyID);
        binayUtil.readUTFBytes(out story, 64);
        binayUtil.readUTFBytes(out reward, 64);
        binayUtil.readUTFBytes(out npcIntr, 128);
    }
}
