/*
 * Holds one bubble voice entry, read in order from the binary reader: id, type, a name with size
 * 50, resource id and reply id.
 */
using UnityEngine;

public class PaopaoVoiceConf
{
    public int id;                //音效ID
    public int type;              //表现类型（0主界面NPC，1非主NPC）
    public string name;           //表现名称
    public int resID;             //音效资源
    public int replyID;           //表现ID

    //读取二进制配置
    public void Read(byte[] bytes, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUnsignedInt(out type);
        binayUtil.readUTFBytes(out name, 50);
        binayUtil.readUnsignedInt(out resID);
        binayUtil.readUnsignedInt(out replyID);
    }
}
