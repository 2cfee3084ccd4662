/*
 * Reads one feature-unlock row: its id, a list of unlock conditions parsed from packed text, and
 * display, hierarchy, loading and sort settings. Conditions are built only for rows with a nonzero
 * id. Every other field is read unconditionally in a fixed order.
 */
using System;
using System.Collections.Generic;

public class AppOpenConf
{
    /// <summary>
    /// 策划配置的ID
    /// </summary>
    public int id;
    /// <summary>
    /// 开启条件
    /// </summary>
    public List<AppOpenCondition> conditionList;
    /// <summary>
    /// 是否点击提升
    /// </summary>
    public bool isNotice;
    /// <summary>
    /// 功能开启类型
    /// </summary>
    public int pointType;
    /// <summary>
    /// 父节点ID
    /// </summary>
    public int parentID;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 介绍
    /// </summary>
    public string intro;
    /// <summary>
    /// 图标sprite
    /// </summary>
    public string spriteName;
    /// <summary>
    /// 开启红点提示
    /// </summary>
    public int newTag;
    /// <summary>
    /// 组队类型
    /// </summary>
    public int teamType;
    /// <summary>
    /// 0-正常加载 1-热更新
    /// </summary>
    public int hotUpdate;
    /// <summary>
    /// 资源路径
    /// </summary>
    public string path;
    /// <summary>
    /// 面板名称，用于反射
    /// </summary>
    public string moduleName;
    /// <summary>
    /// 排序
    /// </summary>
    public int sortIndex;
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out id);
        // Always non-null after Read, even when no condition is parsed.
        conditionList = new List<AppOpenCondition>();
        string condition_;
        binayUtil.readUTFBytes(out condition_, 32);
        // The condition text has already been read for every row, including id 0, so the reads
        // that follow start at the same place regardless of this check.
        if (id != 0)
        {
            // Entries are separated by Split.SPLIT_5, and each holds a type and a value separated
            // by Split.SPLIT_1. Empty entries, such as one left by a trailing separator, are
            // skipped.
            string[] conditionArr = condition_.Split(Split.SPLIT_5);
            foreach (var condition in conditionArr)
            {
                if (!string.IsNullOrEmpty(condition))
                {
                    var c = new AppOpenCondition();
                    c.type = Convert.ToInt32(condition.Split(Split.SPLIT_1)[0]);
                    // An entry without a second part throws IndexOutOfRangeException, and
                    // non-numeric text makes Convert.ToInt32 throw FormatException.
                    c.value = Convert.ToInt32(condition.Split(Split.SPLIT_1)[1]);
                    conditionList.Add(c);
                }
            }
        }
        int condition2_;
        binayUtil.readUnsignedInt(out condition2_);
        // Any nonzero stored value counts as true.
        isNotice = condition2_ != 0;
        binayUtil.readUnsignedInt(out pointType);
        binayUtil.readUnsignedInt(out parentID);
        binayUtil.readUTFBytes(out name, 32);
        binayUtil.readUTFBytes(out intro, 64);
        binayUtil.readUTFBytes(out spriteName, 32);
        binayUtil.readUnsignedInt(out newTag);
        binayUtil.readUnsignedInt(out teamType);
        binayUtil.readUnsignedInt(out hotUpdate);
        binayUtil.readUTFBytes(out path, 64);
        binayUtil.readUTFBytes(out moduleName, 32);
        binayUtil.readUnsignedInt(out sortIndex);
    }
}
