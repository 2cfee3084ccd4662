/*
 * Holds one VIP level's settings read from a binary reader. Read pulls numeric limits and
 * fixed-width text fields in record order and parses four of the text fields into rewards: daily
 * bonus pairs, free items, sale items and a single shop item. The last three are parsed only when
 * level is at least 1, so level 0 keeps empty lists and a null item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipConf
{
    /// <summary>
    /// 等级
    /// </summary>
    public int level;
    /// <summary>
    /// 充值金额
    /// </summary>
    public int money;
    /// <summary>
    /// 每日名山
    /// </summary>
    public List<ItemInfo> dayBonus;
    /// <summary>
    /// 可兑换金币次数
    /// </summary>
    public int exchangeGold_count;
    /// <summary>
    /// 体力购买次数
    /// </summary>
    public int powerBuyTime;
    /// <summary>
    /// 副本重置次数
    /// </summary>
    public int fubenResetTime;
    /// <summary>
    /// 符石合成
    /// </summary>
    public int paiweiBuyTime;
    /// <summary>
    /// 额外副本经验
    /// </summary>
    public int vip_fbexp;
    /// <summary>
    /// 额外阴灵山庄金币
    /// </summary>
    public int vip_ylgold;
    /// <summary>
    /// 额外阴灵山庄次数
    /// </summary>
    public int vip_ylcount;
    /// <summary>
    /// 额外寻宝次数
    /// </summary>
    public int vip_ZiJinCount;
    /// <summary>
    /// 快乐森林经验翻倍
    /// </summary>
    public int vip_happyforest;
    /// <summary>
    /// 每月补签次数
    /// </summary>
    public int buqianTime;
    /// <summary>
    /// 战斗加成--生命百分比
    /// </summary>
    public int bloodNum;
    /// <summary>
    /// 战斗加成--外功
    /// </summary>
    public int atkNum;
    /// <summary>
    /// 战斗加成--内功
    /// </summary>
    public int magicAtkNum;
    /// <summary>
    /// 体力上限
    /// </summary>
    public int powerMaxNum;
    /// <summary>
    /// 商城折扣
    /// </summary>
    public int shopDiscount;
    /// <summary>
    /// 免费领取
    /// </summary>
    public List<ItemInfo> freeItems;
    /// <summary>
    /// 礼包原价
    /// </summary>
    public int peckOldPrice;
    /// <summary>
    /// 礼包价格
    /// </summary>
    public int peckNewPrice;
    /// <summary>
    /// 礼包物品
    /// </summary>
    public List<ItemInfo> saleItems;
    /// <summary>
    /// vip额外神秘商店物品
    /// </summary>
    public ItemBouns item;
    /// <summary>
    /// 特权描述
    /// </summary>
    public string privilegeDes;
    /// <summary>
    /// Vip特权图标
    /// </summary>
    public int vipIcon;


    public VipConf() { }


    /// <summary>
    /// Each call advances binayUtil, so adding or moving a field shifts every later read.
    /// </summary>
    public void Read(byte[] buf, BinayUtil binayUtil)
    {
        binayUtil.readUnsignedInt(out level);
        binayUtil.readUnsignedInt(out money);
        // The three lists are created before parsing, so after Read they are never null, only
        // possibly empty.
        dayBonus = new List<ItemInfo>();
        freeItems = new List<ItemInfo>();
        saleItems = new List<ItemInfo>();
        string values;
        binayUtil.readUTFBytes(out values, 256);
        // Skipped only when the text is empty; unlike the later reward fields this one is parsed
        // for every level, including 0.
        if (values != string.Empty)
        {
            // Entries are '/' separated id:count pairs; "10:2/11:5" gives two items, and any parts
            // beyond the second in an entry are ignored.
            string[] Bonusdatas = values.Split('/');
            foreach (string BonusItem in Bonusdatas)
            {
                ItemInfo ii = new ItemInfo();
                string[] bonusValues = BonusItem.Split(':');
                ii.ID = int.Parse(bonusValues[0]);
                ii.Count = int.Parse(bonusValues[1]);
                dayBonus.Add(ii);
            }
        }
        binayUtil.readUnsignedInt(out exchangeGold_count);
        binayUtil.readUnsignedInt(out powerBuyTime);
        binayUtil.readUnsignedInt(out fubenResetTime);
        binayUtil.readUnsignedInt(out paiweiBuyTime);
        binayUtil.readUnsignedInt(out vip_fbexp);
        binayUtil.readUnsignedInt(out vip_ylgold);
        binayUtil.readUnsignedInt(out vip_ylcount);
        binayUtil.readUnsignedInt(out vip_ZiJinCount);
        binayUtil.readUnsignedInt(out vip_happyforest);
        binayUtil.readUnsignedInt(out buqianTime);
        binayUtil.readUnsignedInt(out bloodNum);
        binayUtil.readUnsignedInt(out atkNum);
        binayUtil.readUnsignedInt(out magicAtkNum);
        binayUtil.readUnsignedInt(out powerMaxNum);
        binayUtil.readUnsignedInt(out shopDiscount);

        binayUtil.readUTFBytes(out values, 256);

        // Free items use '|' groups holding id:count pairs, stepping by two, so "1:1:2:3|4:1"
        // yields three items; each group needs an even number of parts.
        if (values != string.Empty && level >= 1)
        {
            string[] freeValues = values.Split('|');
            foreach (string freeItemData in freeValues)
            {
                string[] freeItemDataValues = freeItemData.Split(':');
                for (int index = 0; index < freeItemDataValues.Length; index = index + 2)
                {
                    ItemInfo newItem = new ItemInfo();
                    newItem.ID = int.Parse(freeItemDataValues[index]);
                    newItem.Count = int.Parse(freeItemDataValues[index + 1]);

                    freeItems.Add(newItem);
                }
            }
        }

        // Read before the sale text, which uses the same '|' and ':' layout as the free items.
        binayUtil.readUnsignedInt(out peckOldPrice);
        binayUtil.readUnsignedInt(out peckNewPrice);
        
        binayUtil.readUTFBytes(out values, 256);

        if (values != string.Empty &&level >= 1)
        {
            string[] saleItemValues = values.Split('|');
            foreach (string saleItemData in saleItemValues)
            {
                
                string[] saleItemDataValues = saleItemData.Split(':');
                for (int index = 0; index < saleItemDataValues.Length; index = index + 2)
                {
                    ItemInfo newItem = new ItemInfo();
                    newItem.ID = int.Parse(saleItemDataValues[index]);
                    newItem.Count = int.Parse(saleItemDataValues[index + 1]);

                    saleItems.Add(newItem);
                }
            }
        }

        // A single id:count pair in a narrow field of width 16.
        binayUtil.readUTFBytes(out values, 16);
		
		// item is created only here, so it stays null for level 0 or an empty field; parts after
		// the count are ignored.
		if (values != string.Empty && level >= 1)
		  {
			   item=new ItemBouns(null);
			   string[] valueItems= values.Split(':');
			   item.ItemId =int.Parse(valueItems[0]);
			   item.Count =int.Parse(valueItems[1]);

		  }
        // Read last, after all reward fields have been consumed.
        binayUtil.readUTFBytes(out privilegeDes, 768);
        binayUtil.readUnsignedInt(out vipIcon);
    }
}
