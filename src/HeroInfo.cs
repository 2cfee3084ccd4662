using System;
using System.Collections.Generic;

/// <summary>
/// One hero the player owns (the actor is a hero too). Read from the server's hero record in this
/// order: record id (64 bits), hero type id, level, star, quality, formation index (32 bits
/// each), current exp and exp cap of the level (64 bits each), power, then current blood, blood,
/// attack, magic attack, defence, magic defence, speed, critical, critical bonus, pursue and
/// control (32 bits each), and last a 32-bit skill count with that many 32-bit skill ids.
/// </summary>
public class HeroInfo
{
    public ulong ID;
    public int HeroID;
    public int Level;
    public int Star;
    public int Quality;
    /// <summary>
    /// Formation slot; 0 means the hero is not placed.
    /// </summary>
    public int Index;
    public int PosOrder;
    public int order;
    /// <summary>
    /// The player's own heroes fight as MY_TEAM (BattleAIManager, LeaderHuntPanel take their
    /// AIHeroInfo as is); callers set ENEMY_TEAM for another player's heroes.
    /// </summary>
    public int TeamID = BattleTeamType.MY_TEAM;
    public uint sex = 1;
    /// <summary>
    /// Progress within the current level.
    /// </summary>
    public ulong ExpCurrent;
    /// <summary>
    /// Exp needed for the current level.
    /// </summary>
    public ulong Exp;
    public int Force;
    public int BloodCurrentOf;
    public int BloodOf;
    public int AtkOf;
    public int MagicAtkOf;
    public int DefOf;
    public int MagicDefOf;
    public int SpeedOf;
    public int CriticalOf;
    public int CriticalAddOf;
    public int PursueOf;
    public int ControlOf;
    public List<int> SkillList = new List<int>();
    public List<EquipItemInfo> EquipList = new List<EquipItemInfo>();

    private string name;

    public HeroInfo(ByteArray data = null)
    {
        if (data == null)
            return;

        ID = data.ReadUnsignedLong();
        HeroID = (int)data.ReadUnsignedInt();
        Level = (int)data.ReadUnsignedInt();
        Star = (int)data.ReadUnsignedInt();
        Quality = (int)data.ReadUnsignedInt();
        Index = (int)data.ReadUnsignedInt();
        ExpCurrent = data.ReadUnsignedLong();
        Exp = data.ReadUnsignedLong();
        Force = (int)data.ReadUnsignedInt();
        BloodCurrentOf = (int)data.ReadUnsignedInt();
        BloodOf = (int)data.ReadUnsignedInt();
        AtkOf = (int)data.ReadUnsignedInt();
        MagicAtkOf = (int)data.ReadUnsignedInt();
        DefOf = (int)data.ReadUnsignedInt();
        MagicDefOf = (int)data.ReadUnsignedInt();
        SpeedOf = (int)data.ReadUnsignedInt();
        CriticalOf = (int)data.ReadUnsignedInt();
        CriticalAddOf = (int)data.ReadUnsignedInt();
        PursueOf = (int)data.ReadUnsignedInt();
        ControlOf = (int)data.ReadUnsignedInt();
        uint size = data.ReadUnsignedInt();
        for (uint i = 0; i < size; i++)
        {
            SkillList.Add((int)data.ReadUnsignedInt());
        }
    }

    /// <summary>
    /// An enemy's hero as a battle reads it, from the hero record a server message carries
    /// (a revenge target's line-up, a guild-battle defender).
    /// </summary>
    public static HeroInfo FromEnemy(ProtoMsg.stHeroInfo h)
    {
        HeroInfo info = new HeroInfo(null);
        info.TeamID = BattleTeamType.ENEMY_TEAM;
        info.ID = h.heroid;
        info.HeroID = (int)h.baseid;
        info.Name = h.name;
        info.Index = (int)h.pos;
        info.Level = (int)h.attr.level;
        info.Star = (int)h.attr.star;
        info.Quality = (int)h.attr.qua;
        info.ExpCurrent = h.attr.exp;
        info.Exp = h.attr.max_exp;
        info.BloodCurrentOf = (int)h.attr.hp;
        info.BloodOf = (int)h.attr.max_hp;
        info.AtkOf = (int)h.attr.physic_dmg;
        info.MagicAtkOf = (int)h.attr.magic_dmg;
        info.DefOf = (int)h.attr.physic_def;
        info.MagicDefOf = (int)h.attr.magic_def;
        info.SpeedOf = (int)h.attr.atk_speed;
        info.CriticalOf = (int)h.attr.crit;
        info.CriticalAddOf = (int)h.attr.crit_add;
        info.PursueOf = (int)h.attr.chase;
        info.ControlOf = (int)h.attr.captive;
        info.SkillList = new List<int>();
        for (int i = 0; i < h.skill.Count; i++)
        {
            info.SkillList.Add((int)h.skill[i]);
        }
        return info;
    }

    /// <summary>
    /// The actor's heroes are the two starting hero types.
    /// </summary>
    public static bool IsActor(int heroID)
    {
        return Global.IsPlayer(heroID);
    }

    /// <summary>
    /// The name set on this hero; otherwise the role name for the player's own actor hero
    /// (Global.ActorHeroInfo), or the hero table's name.
    /// </summary>
    public string Name
    {
        get
        {
            if (!string.IsNullOrEmpty(name))
                return name;
            if (IsActor(HeroID) && Global.ActorInfo != null && Global.ActorHeroInfo != null && ID == Global.ActorHeroInfo.ID)
                return Global.ActorInfo.UserName;
            ConfigManager conf = SingletonInstance<ConfigManager>.Instance;
            if (conf.heroConfMap != null && conf.heroConfMap.ContainsKey(HeroID))
                return conf.heroConfMap[HeroID].name;
            return string.Empty;
        }
        set { name = value; }
    }

    /// <summary>
    /// Name coloured by quality band, with "+n" for the step within the band.
    /// </summary>
    public string GetQualityName()
    {
        int level = HeroQuality.GetQualityLevel(Quality);
        string text = level > 0 ? Name + "+" + level : Name;
        return QualityColor.GetColorText(text, HeroQuality.GetQualityType(Quality));
    }

    /// <summary>
    /// Keeps the equipment of the list worn by this hero.
    /// </summary>
    public void addEquip2Me(List<EquipItemInfo> list)
    {
        EquipList = new List<EquipItemInfo>();
        if (list == null)
            return;
        foreach (EquipItemInfo equip in list)
        {
            if (equip.heroID == ID)
                EquipList.Add(equip);
        }
    }

    /// <summary>
    /// Copies this hero's values into target, so holders of target see them.
    /// </summary>
    public void Clone(HeroInfo target)
    {
        target.ID = ID;
        target.HeroID = HeroID;
        target.Level = Level;
        target.Star = Star;
        target.Quality = Quality;
        target.Index = Index;
        target.PosOrder = PosOrder;
        target.order = order;
        target.TeamID = TeamID;
        target.sex = sex;
        target.name = name;
        target.ExpCurrent = ExpCurrent;
        target.Exp = Exp;
        target.Force = Force;
        target.BloodCurrentOf = BloodCurrentOf;
        target.BloodOf = BloodOf;
        target.AtkOf = AtkOf;
        target.MagicAtkOf = MagicAtkOf;
        target.DefOf = DefOf;
        target.MagicDefOf = MagicDefOf;
        target.SpeedOf = SpeedOf;
        target.CriticalOf = CriticalOf;
        target.CriticalAddOf = CriticalAddOf;
        target.PursueOf = PursueOf;
        target.ControlOf = ControlOf;
        target.SkillList = SkillList == null ? null : new List<int>(SkillList);
        target.EquipList = EquipList == null ? null : new List<EquipItemInfo>(EquipList);
    }

    /// <summary>
    /// A separate hero with this hero's values.
    /// </summary>
    public HeroInfo Copy()
    {
        HeroInfo info = new HeroInfo(null);
        Clone(info);
        return info;
    }

    /// <summary>
    /// The battle form of this hero, built anew on every read.
    /// </summary>
    public AIHeroInfo AIHeroInfo
    {
        get
        {
            AIHeroInfo info = new AIHeroInfo();
            info.ID = ID;
            info.TeamID = TeamID;
            info.Index = Index;
            info.order = order;
            info.PosOrder = PosOrder;
            info.HeroID = HeroID;
            info.Level = Level;
            info.sex = sex;
            info.Name = Name;
            info.Blood = BloodOf;
            info.BloodCurrent = BloodCurrentOf;
            info.Atk = AtkOf;
            info.MagicAtk = MagicAtkOf;
            info.Def = DefOf;
            info.MagicDef = MagicDefOf;
            info.Speed = SpeedOf;
            info.Critical = CriticalOf;
            info.CriticalAdd = CriticalAddOf;
            info.Multiple = PursueOf;
            info.BuffProbalility = ControlOf;
            if (SkillList != null)
            {
                foreach (int skillID in SkillList)
                {
                    AISkillInfo skill = new AISkillInfo();
                    skill.SkillID = skillID;
                    info.AddSkillInfoToSkillList(skill);
                }
            }
            return info;
        }
    }

    /// <summary>
    /// The actor first, then higher formation index, level, star and quality, then lower hero id.
    /// </summary>
    public static int SortHeroInfo(HeroInfo info_1, HeroInfo info_2)
    {
        bool actor1 = IsActor(info_1.HeroID);
        bool actor2 = IsActor(info_2.HeroID);
        if (actor1 != actor2)
            return actor1 ? -1 : 1;
        if (info_1.Index != info_2.Index)
            return info_1.Index > info_2.Index ? -1 : 1;
        if (info_1.Level != info_2.Level)
            return info_1.Level > info_2.Level ? -1 : 1;
        if (info_1.Star != info_2.Star)
            return info_1.Star > info_2.Star ? -1 : 1;
        if (info_1.Quality != info_2.Quality)
            return info_1.Quality > info_2.Quality ? -1 : 1;
        return info_1.HeroID.CompareTo(info_2.HeroID);
    }
}
