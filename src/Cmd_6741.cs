using UnityEngine;

/// <summary>
/// Holds one side of a match result, filled by Cmd_6741.
/// </summary>
public class PipeisaiResultInfo{
    public string userName;
    public int scoreChange;
    public bool isWin;
}
/// <summary>
/// Parses a match result: two records, each a 33-byte name, a 4-byte score change and a 1-byte win
/// flag, then a 1-byte level and a 1-byte needed score.
/// </summary>
public class Cmd_6741 
{
    public PipeisaiResultInfo selfInfo;
    public PipeisaiResultInfo enemyInfo;
    public int level;
    public int needScore;
    public Cmd_6741(ByteArray data)
	{
        PipeisaiResultInfo p1 = new PipeisaiResultInfo();
        p1.userName = data.ReadUTFBytes(33);
        p1.scoreChange= (int)data.ReadUnsignedInt();
        p1.isWin =(data.ReadUnsignedByte()==0)? false:true;

        PipeisaiResultInfo p2 = new PipeisaiResultInfo();
        p2.userName = data.ReadUTFBytes(33);
        p2.scoreChange = (int)data.ReadUnsignedInt();
        p2.isWin = (data.ReadUnsignedByte() == 0) ? false : true;

        // Needs Global.ActorInfo to be set. If neither name matches the actor's, the second record
        // is treated as self.
        if (p1.userName == Global.ActorInfo.UserName)
        {
            selfInfo = p1;
            enemyInfo = p2;
        }
        else {
            selfInfo = p2;
            enemyInfo = p1;
        }
        level = (int)data.ReadUnsignedByte();
        needScore = (int)data.ReadUnsignedByte();
	}
}
