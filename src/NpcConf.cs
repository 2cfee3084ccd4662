/*
 * Defines NPC configuration. NpcConf.Read fills the table fields in a fixed binary order and
 * parses the dialog and sign lists from separated id strings. The AIHeroInfo property turns the
 * NPC into a freshly built battle description with its skills and the enemy team. The combat stats
 * sit in private fields behind properties that Read never sets, so they stay 0 unless other code
 * assigns them before AIHeroInfo is read. BiographyConf is a separate holder for a biography id,
 * its name and a list of NPC ids.
 */
using System.Collections.Generic;
using UnityEngine;

//NPC表对应结构
public class BiographyConf
{
    public int biographyID;    //人物小传NPC编号
    public string biographyName;    //人物小传表中对应的NPC的分类名称
    /// <summary>
    /// Starts empty; nothing in this file fills it.
    /// </summary>
    public List<int> NPCList = new List<int>(); //num1|num2|...|numN    人物小传跳转的NPC列表

    public BiographyConf() { }
}


//NPC表对应结构
public class NpcConf
{
    public int ID;                  //NPC全局数值ID
    /// <summary>
    /// Read doesn't assign mapId, so it keeps 100005 unless other code sets it.
    /// </summary>
    public int mapId = 100005;                //所在地图编号
    public int camp;                //NPC阵营
    public string name;             //显示名称
    public int actionId;            //战斗技能ID
    public string skillInfoStr;
    public int level;               //等级
    private int atk;               //AttackValue
    private int magicAtk;          //MagicAttackValue
    private int def;               //DefenseValue
    private int magicDef;          //MagicDefenseValue
    private int blood;             //BloodValue
    private int speed;             //SpeedValue
    private int roundCure;         //RoundCureValue
    private int multipue;          //MultipleValue
    private int buffProbalility;   //RoundBuffProbability
    private int critical;         //CriticalChanceValue
    private int critiacalAdd;       //CriticalMultiplier
    private int bloodCurrent;      //CurrentBloodValue
    public int normalAts;           //普通技能
    public int forceAts;            //怒气技能
    public int banshengxiangAts;    //不生效技能
    public int funcType;            //功能类型
    public int fubenId;             //副本ID
    public int battle_level;        //战斗回合优先级
    public int sex;                 //性别
    public int voice;               //声音类型
    public List<int> dialogIdList;    //人物说话ID列表
    public int warningRange;        //警戒范围（给非剧情BOSS）
    private AIHeroInfo _heroInfo;
    public List<int> signList = new List<int>(); //NPC围观索引列表
    public int godLike;  //是否是不败金身
    public int Atk
    {
        get { return this.atk; }
        set { this.atk = value; }
    }


    public int MagicAtk
    {
        get { return this.magicAtk; }
        set { this.magicAtk = value; }
    }


    public int Def
    {
        get { return this.def; }
        set { this.def = value; }
    }


    public int MagicDef
    {
        get { return this.magicDef; }
        set { this.magicDef = value; }
    }


    public int Blood
    {
        get { return this.blood; }
        set { this.blood = value; }
    }


    public int Speed
    {
        get { return this.speed; }
        set { this.speed = value; }
    }

    public int RoundCure
    {
        get { return this.roundCure; }
        set { this.roundCure = value; }
    }


    public int Multipue
    {
        get { return this.multipue; }
        set { this.multipue = value; }
    }

    public int BuffProbalility
    {
        get { return this.buffProbalility; }
        set { this.buffProbalility = value; }
    }

    public int Critical
    {
        get { return this.critical; }
        set { this.critical = value; }
    }

    public int CritiacalAdd
    {
        get { return this.critiacalAdd; }
        set { this.critiacalAdd = value; }
    }

    public int BloodCurrent
    {
        get { return this.bloodCurrent; }
        set { this.bloodCurrent = value; }
    }
    #region 读取二进制

    /// <summary>
    /// The order of reads is the record layout; buf is not used.
    /// </summary>
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out ID);
        binayUtil.readUnsignedInt(out camp);
        binayUtil.readUTFBytes(out name, 30);
        binayUtil.readUnsignedInt(out actionId);
        binayUtil.readUTFBytes(out skillInfoStr, 35);
        binayUtil.readUnsignedInt(out level);
        binayUtil.readUnsignedInt(out normalAts);
        binayUtil.readUnsignedInt(out forceAts);
        binayUtil.readUnsignedInt(out banshengxiangAts);
        binayUtil.readUnsignedInt(out funcType);
        binayUtil.readUnsignedInt(out fubenId);
        binayUtil.readUnsignedInt(out battle_level);
        binayUtil.readUnsignedInt(out sex);
        binayUtil.readUnsignedInt(out voice);
        // dialogIdList is replaced on every Read. signList, by contrast, is created with the
        // object and only appended to, so reading twice into one instance duplicates its entries.
        dialogIdList = new List<int>();
        string dialogIdStr;
        binayUtil.readUTFBytes(out dialogIdStr, 26);
        if (dialogIdStr != string.Empty)
        {
            // Each piece is parsed with short.Parse, so ids must fit in -32768..32767 even though
            // the list holds int. An empty piece, such as one from a trailing separator, throws.
            string[] arrDilogIdS = dialogIdStr.Split(Split.SPLIT_5);
            foreach (string id in arrDilogIdS)
            {
                dialogIdList.Add(short.Parse(id));
            }
        }
        binayUtil.readUnsignedInt(out warningRange);
        {
            string signStr;
            binayUtil.readUTFBytes(out signStr, 32);
            if (signStr != string.Empty) {
                string[] arrSignIdS = signStr.Split(Split.SPLIT_5);
                foreach (string id in arrSignIdS) {                       
                    signList.Add(short.Parse(id));
                }
            }
        }
        binayUtil.readUnsignedInt(out godLike);

    }

    #endregion

    /// <summary>
    /// Only funcType 6, 12 and 19 count; any other value, 0 included, returns false.
    /// </summary>
    public bool IsMonster()
    {
        return funcType == 6 || funcType == 19 || funcType == 12;
    }

    public AIHeroInfo AIHeroInfo
    {
        get
        {

            // Each get builds a new AIHeroInfo and overwrites the cached field. Two reads
            // therefore give two distinct objects, and edits to one don't show in the next.
            this._heroInfo = new AIHeroInfo();
            this._heroInfo.IsCreateByConf = true;
            this._heroInfo.HeroID = this.ID;
            this._heroInfo.Blood = this.Blood;
            this._heroInfo.BloodCurrent = this.BloodCurrent;
            this._heroInfo.Atk = this.Atk;
            this._heroInfo.MagicAtk = this.MagicAtk;
            this._heroInfo.Def = this.Def;
            this._heroInfo.MagicDef = this.MagicDef;
            this._heroInfo.Speed = this.Speed;
            this._heroInfo.Critical = this.Critical;
            this._heroInfo.CriticalAdd = this.CritiacalAdd;
            this._heroInfo.Multiple = this.Multipue;
            this._heroInfo.BuffProbalility = this.BuffProbalility;
            this._heroInfo.RoundCure = this.RoundCure;
            this._heroInfo.Level = this.level;
            this._heroInfo.Name = this.name;
            this._heroInfo.sex = (uint)this.sex;
            this._heroInfo.voice = this.voice;
            AISkillInfo _aiSkillInfo;
            char[] skillSign = { '|' };
            // skillInfoStr is split on '|' and each piece is parsed with int.Parse, so "1001|1002"
            // adds two skills. A non-numeric piece throws.
            if (skillInfoStr != string.Empty)
            {
                string[] skillAllInfo = this.skillInfoStr.Split(skillSign);
                foreach (string skillInfo in skillAllInfo)
                {
                    int skill = int.Parse(skillInfo);
                    _aiSkillInfo = new AISkillInfo();
                    _aiSkillInfo.SkillID = skill;
                    this._heroInfo.AddSkillInfoToSkillList(_aiSkillInfo);
                    // TeamID is set inside the loop, so it becomes ENEMY_TEAM only when at least
                    // one skill is listed. With an empty skill string it keeps AIHeroInfo's own
                    // default.
                    this._heroInfo.TeamID = BattleTeamType.ENEMY_TEAM;
                }
            }          
            return this._heroInfo;
        }
    }
}
