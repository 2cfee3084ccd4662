/*
 * Holds one task record read from a binary reader and derives lookup keys from it. Read fills the
 * fields in record order, then takes fubenID or monsterID from the first '#' part of stepParameter
 * depending on stepType, and builds itemDic, keyed by grade, when taskGrade is not "0".
 * GetTaskGrade turns a grade number into a letter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoMsg;

public class TaskConf
{

    public int taskID;
    public string taskName;
    public int taskType;
    public int lastTaskID;
    public int nextTaskID;
    public int limitLevel;
    public int stepType;
    public string stepParameter;
    public string rewardItem;
    public int iconID;
    public string taskDesition;
    public string taskDescripe;

    /// <summary>
    /// 活跃度任务等级
    /// </summary>
    public string taskGrade; 
    public int getNPCid;
    public int setNPCid;
    public int loopId;
    /// <summary>
    /// 根据副本ID找任务
    /// </summary>
    public int fubenID = 0;

    /// <summary>
    /// 根据怪物ID找任务
    /// </summary>
    public int monsterID = 0;

    /// <summary>
    /// 活跃度任务的奖励。
    /// </summary>
    public Dictionary<string, string> itemDic;

    public TaskConf()
    {

    }

    /// <summary>
    /// Field order and width arguments must match the record layout, since each call advances the
    /// reader.
    /// </summary>
    public void Read(byte[] buf , BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out taskID);
        binayUtil.readUTFBytes(out taskName, 64);
        binayUtil.readUnsignedInt(out taskType);
        binayUtil.readUnsignedInt(out lastTaskID);
        binayUtil.readUnsignedInt(out nextTaskID);
        binayUtil.readUnsignedInt(out limitLevel);
        binayUtil.readUnsignedInt(out stepType);
        binayUtil.readUTFBytes(out stepParameter, 16);
        binayUtil.readUTFBytes(out rewardItem, 100);
        binayUtil.readUnsignedInt(out iconID);
        binayUtil.readUTFBytes(out taskDesition, 64);
        binayUtil.readUTFBytes(out taskDescripe, 90);
        binayUtil.readUTFBytes(out taskGrade, 16);
        binayUtil.readUnsignedInt(out getNPCid);
        binayUtil.readUnsignedInt(out setNPCid);
        binayUtil.readUnsignedInt(out loopId);


        // Step type 2 targets an instance; for stepParameter "1001#3" fubenID becomes 1001.
        if (stepType == 2)
        {
            fubenID = int.Parse(stepParameter.Split('#')[0]);
        }

        // Step type 30 reads the monster id the same way; for other step types both keys stay 0.
        if (stepType == 30)
        {
            monsterID = int.Parse(stepParameter.Split('#')[0]);
        }
        // itemDic stays null when taskGrade is "0".
        if (taskGrade != "0")
        {
            itemDic = new Dictionary<string, string>();
            string[] items = rewardItem.Split(Split.SPLIT_6);
            string[] taskGradeInfo = taskGrade.Split(Split.SPLIT_7);
            // Pairs grades and rewards by position, so taskGrade needs at least as many parts as
            // rewardItem, and a repeated grade makes Dictionary.Add throw.
            for (int i = 0, len = items.Length; i < len; i++)
            {
                itemDic.Add(taskGradeInfo[i], items[i]);
            }
        }
    }

    /// <summary>
    /// 1 to 5 map to S through D; every other value, including 0, becomes E.
    /// </summary>
    public static string GetTaskGrade(int grade)
    {
        switch (grade)
        {
            case 1:
                return "S";
            case 2:
                return "A";
            case 3:
                return "B";
            case 4:
                return "C";
            case 5:
                return "D";
            default:
                return "E";
        }
    }
}
