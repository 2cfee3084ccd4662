/*
 * Parses a bounty-task status message: seven 4-byte counters, a 1-byte entry count, then that many
 * XuanShangInfo records read from the same buffer. Field order must match the sender exactly, and
 * getXuanShangInfo then finds a record by task id.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6313
{
    public int left_time;
    public int left_task_finish;
    public int left_refresh_money;
    public int left_s_count;
    public int left_free_count;
    public int left_help_count = 0;
    public int left_help_time = 0;
    public int size;
    public List<XuanShangInfo> list;
    public Cmd_6313(ByteArray data)
    {
        left_time = (int)data.ReadUnsignedInt();
        left_task_finish = (int)data.ReadUnsignedInt();
        left_refresh_money = (int)data.ReadUnsignedInt();
        left_s_count = (int)data.ReadUnsignedInt();
        left_free_count = (int)data.ReadUnsignedInt();
        left_help_count = (int)data.ReadUnsignedInt();
        left_help_time = (int)data.ReadUnsignedInt();
        // A single byte caps the list at 255 entries; a count of 0 leaves list empty but not null.
        size = (int)data.ReadUnsignedByte();
        list = new List<XuanShangInfo>();
        for (int i = 0; i < size; i++)
        {
            XuanShangInfo xuan = new XuanShangInfo(data);
            list.Add(xuan);
        }
    }
    /// <summary>
    /// Scans the list and returns the first record with the given task_id, or null if none matches,
    /// so callers must check for null.
    /// </summary>
    public XuanShangInfo getXuanShangInfo(int taskid)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].task_id == taskid)
            {
                return list[i];
            }
        }
        return null;
    }
}

public class XuanShangInfo
{
    public int task_id;
    public int task_grade;
    public int accept_status;
    public int cur_num;
    /// <summary>
    /// Each record takes 13 bytes: task id, grade, a 1-byte accept status, then the current count.
    /// </summary>
    public XuanShangInfo(ByteArray data)
    {
        task_id = (int)data.ReadUnsignedInt();
        task_grade = (int)data.ReadUnsignedInt();
        accept_status = (int)data.ReadUnsignedByte();
        cur_num = (int)data.ReadUnsignedInt();
    }
}
