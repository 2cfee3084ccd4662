using UnityEngine;

//其他子任务表结构
public class OtherTaskConf
{
    public int taskID;          //任务编号
    public string taskName;     //显示名称
    public int taskType;       //任务类型
    public int lastTaskID;      //前置任务ID
    public int nextTaskID;      //后置任务ID
    public int limitLevel;      //等级限制
    public int stepType;       //BOSS引导功能类型
    public int completeNums;   //任务完成操作参数
    public int stepCopyID;      //引导副本类型
    public int rewardExp;      //经验奖励
    public int rewardGold;    //金币奖励
    public int rewardDiamonds;    //蓝钻奖励
    public int rewardLife;    //体力奖励
    public int rewardItem;      //道具奖励
    public int iconID;          //图标显示
    public string targetDescripe;  //目标描述
    public string taskGrade;      //任务评级

    /// <summary>
    /// No Read method here, so fields are filled by the caller.
    /// </summary>
    public OtherTaskConf()
    {
    }
}
