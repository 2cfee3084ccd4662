/*
 * Holds one battle participant's state, such as camp, identity, rage values, unique skill and
 * buffs, and derives from it either a BattleHeroSimpleInfo summary or a field-by-field copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleHeroInfo
{
    public int camp = 0;  //战斗阵营 1我方 -1敌方      
    public ulong ID;   //与playerid一样  玩家ID
    public  int TeamID;
    private int _Index;

    public int HeroID ;
    public int Level;
    public uint sex;
    public string Name = string.Empty;
    public int Blood;   //总血量  怒气
    public int BloodCurrent;  // 剩余血量 怒气
    public int DBloodCurrent;//副怒气当前值
    public int DBloodTotal;//副怒气总值
    public int UniqueSkillID ;  //独有技能ID
    public int UniqueSkillColdTime ;  //独有技能CD时间  以轮位为单位
    /// <summary>
    /// BuffList has no initializer, so it stays null until it is assigned, and Clone copies that
    /// null as it is.
    /// </summary>
    public List<int> BuffList ;

    public bool UniqueSkillIsClick = false;  //独有技能是否需要点击
    
    public bool IsCopy = false; //是不是复制体
    public BattleHeroSimpleInfo ParentInfo = null;//如果是复制体,保存复制对象


    public BattleHeroInfo()
    {
    }

    //简略信息
    public BattleHeroSimpleInfo SimpleInfo
    {
        get
        {
            // Builds a new summary on every read, so changes made to it don't reach this hero;
            // Blood is carried over as BloodTotal.
            BattleHeroSimpleInfo heroSimpleInfo = new BattleHeroSimpleInfo();
            heroSimpleInfo.TeamID = TeamID;
            heroSimpleInfo.Index = Index;
            heroSimpleInfo.HeroID = HeroID;
            heroSimpleInfo.BloodCurrent = BloodCurrent;
            heroSimpleInfo.BloodTotal = Blood;
            heroSimpleInfo.Name = Name;
            heroSimpleInfo.DBloodCurrent = DBloodCurrent;
            heroSimpleInfo.DBloodTotal = DBloodTotal;

            return heroSimpleInfo;
        }
    }
    //拷贝
    public BattleHeroInfo Clone
    {
        get
        {
            BattleHeroInfo t = new BattleHeroInfo();
            t.camp = camp;//战斗阵营 1我方 -1敌方
            t.ID = ID;//与playerid一样  玩家ID
            t.TeamID = TeamID;
            t.Index = Index;
            t.HeroID = HeroID;
            t.Level = Level;
            t.sex = sex;
            t.Name = Name;
            t.Blood = Blood;//总血量  怒气
            t.BloodCurrent = BloodCurrent;// 剩余血量 怒气
            t.DBloodCurrent = DBloodCurrent;//副怒气当前值
            t.DBloodTotal = DBloodTotal;//副怒气总值
            t.UniqueSkillID = UniqueSkillID;  //独有技能ID
            t.UniqueSkillColdTime = UniqueSkillColdTime;  //独有技能CD时间  以轮位为单位
            // BuffList and ParentInfo are assigned by reference, so the copy and the original
            // share the same list and parent object, and editing buffs on one shows on the other.
            t.BuffList = BuffList;
            t.UniqueSkillIsClick = UniqueSkillIsClick;  //独有技能是否需要点击
            t.IsCopy = IsCopy;//是不是复制体
            t.ParentInfo = ParentInfo;
            return t;
        }
    }

    /// <summary>
    /// Index passes straight through to _Index with no checks, and both SimpleInfo and Clone read
    /// it.
    /// </summary>
    public int Index
    {
        get
        {
            return _Index;
        }
        set
        {
            _Index = value;
        }
    }
}
