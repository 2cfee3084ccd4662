/*
 * Parses a camp-task status message: five 4-byte counters, a 1-byte count, then that many
 * CampTaskInfo records. The layout is the bounty one without the two help fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cmd_6323
{
    public int left_time;
    public int left_task_finish;
    public int refresh_money;
    public int left_s_count;
    public int left_free_count;
    public int size;
    public List<CampTaskInfo> list;
    public Cmd_6323(ByteArray data)
    {
        left_time = (int)data.ReadUnsignedInt();
        left_task_finish = (int)data.ReadUnsignedInt();
        refresh_money = (int)data.ReadUnsignedInt();
        left_s_count = (int)data.ReadUnsignedInt();
        left_free_count = (int)data.ReadUnsignedInt();
        // One byte caps the list at 255 records.
        size = (int)data.ReadUnsignedByte();
        list = new List<CampTaskInfo>();
        for (int i = 0; i < size; i++)
        {
            CampTaskInfo cam = new CampTaskInfo(data);
            list.Add(cam);
        }
    }
    /// <summary>
    /// Returns the first record whose task_id matches, or null when none does.
    /// </summary>
    public CampTaskInfo getCampTaskInfo(int taskid)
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

public class CampTaskInfo
{
    public int task_id;
    public int task_grade;
    public int accept_status;
    public int cur_num;
    /// <summary>
    /// Reads task id, grade, a 1-byte accept status and the current count, 13 bytes of the shared
    /// buffer in all.
    /// </summary>
    public CampTaskInfo(ByteArray data)
    {
        task_id = (int)data.ReadUnsignedInt();
        task_grade = (int)data.ReadUnsignedInt();
        accept_status = (int)data.ReadUnsignedByte();
        cur_num = (int)data.ReadUnsignedInt();
    }
}
