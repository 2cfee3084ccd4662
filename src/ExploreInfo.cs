/*
 * Builds the exploration screen's state from either of two server replies, the screen's opening
 * reply or its refresh reply. Both constructors copy the same fields, casting each to int, and
 * convert the hero sign list entry by entry into HeroSignType.
 */
using System.Collections.Generic;
using ProtoMsg;

/// <summary>
/// The exploration (mountain villa) screen's state, taken from the server's reply.
/// </summary>
public class ExploreInfo
{
    public int res;
    public int status;
    public int cur_guanka;
    public int guanka_num;
    public int reset_count;
    public int zhuanpan_num;
    public int saoDang_top;
    public int lastPassNum;
    /// <summary>
    /// Starts empty, so each constructor's loop fills it in the message's order.
    /// </summary>
    public List<HeroSignType> heroSignTypeList = new List<HeroSignType>();

    public ExploreInfo(stRetXiuLianUI_SC msg)
    {
        res = (int)msg.res;
        status = (int)msg.status;
        cur_guanka = (int)msg.cur_guanka;
        guanka_num = (int)msg.guanka_num;
        reset_count = (int)msg.reset_count;
        zhuanpan_num = (int)msg.zhuanpan_num;
        saoDang_top = (int)msg.saoDang_top;
        lastPassNum = (int)msg.lastPassNum;
        // A value that names no HeroSignType member is still kept by the cast.
        foreach (var sign in msg.heroSignTypeList)
        {
            heroSignTypeList.Add((HeroSignType)sign);
        }
    }

    /// <summary>
    /// Same copy as the other constructor, for the refresh reply.
    /// </summary>
    public ExploreInfo(stRetRefushXiuLian_SC msg)
    {
        res = (int)msg.res;
        status = (int)msg.status;
        cur_guanka = (int)msg.cur_guanka;
        guanka_num = (int)msg.guanka_num;
        reset_count = (int)msg.reset_count;
        zhuanpan_num = (int)msg.zhuanpan_num;
        saoDang_top = (int)msg.saoDang_top;
        lastPassNum = (int)msg.lastPassNum;
        foreach (var sign in msg.heroSignTypeList)
        {
            heroSignTypeList.Add((HeroSignType)sign);
        }
    }
}
