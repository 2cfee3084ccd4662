/*
 * Holds one piece-split row, read in order: piece id, a name with size 32, then the split count.
 */
using UnityEngine;

//碎片分解表对应结构
public class PieceSplitConf
{
    public int id;                  //    指定碎片唯一ID
    public string pieceName;        //    指定碎片名称
    public int splitCount;          //    指定碎片分解后获得的灵精数量

    public void Read(byte[] buf, BinayUtil binayUtil) {
        binayUtil.readUnsignedInt(out id);
        binayUtil.readUTFBytes(out pieceName, 32);
        binayUtil.readUnsignedInt(out splitCount);

    }
}
