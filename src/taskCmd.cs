/*
 * Parses task messages: a task list behind a two-byte count of TaskInfo records, two replies
 * carrying a one-byte ret and a task id, and a list of diatask records behind a one-byte count.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cmd_6301
{
    public List<TaskInfo> TaskList;

    public Cmd_6301(ByteArray data)
    {
        // The count is two bytes, so there are at most 65535 tasks.
        uint size = data.ReadUnsignedShort();
        TaskList = new List<TaskInfo>();
        for (uint i = 0; i < size; ++i)
        {
            TaskInfo info = new TaskInfo(data);
            TaskList.Add(info);
        }
    }
}

public class Cmd_6303
{
    public uint ret;
    public uint task_id;
    public uint type;

    public Cmd_6303(ByteArray data)
    {
        ret = data.ReadUnsignedByte();
        task_id = data.ReadUnsignedInt();
        type = data.ReadUnsignedInt();
    }
}

public class Cmd_6306
{
    public uint ret;
    public uint task_id;

    public Cmd_6306(ByteArray data)
    {
        ret = data.ReadUnsignedByte();
        task_id = data.ReadUnsignedInt();

    }
}

public class Cmd_6311
{
    public int size;
    public List<diatask> list;

    public Cmd_6311(ByteArray data)
    {
        // size is kept after parsing and equals list.Count; being read from a byte, it is at most
        // 255.
        this.size = (int)data.ReadUnsignedByte();
        list = new List<diatask>();

        for (int i = 0; i < size; i++)
        {
            diatask task = new diatask(data);
            list.Add(task);
        }
    }
}

public class diatask
{
    public int id;
    public int cur_num;
    public int status;

    public diatask(ByteArray data)
    {
        // Each record is two four-byte values followed by a one-byte status, nine bytes in all.
        this.id = (int)data.ReadUnsignedInt();
        this.cur_num = (int)data.ReadUnsignedInt();
        this.status = (int)data.ReadUnsignedByte();
    }
}
