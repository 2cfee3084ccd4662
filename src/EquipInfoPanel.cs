/*
 * Shows a detail popup for one equipped item. OnAwake finds the child labels and sprites, hides
 * the gem section and places a scaled ItemGrid icon under the panel. OnShow reads the EquipGrid
 * passed as module data and fills in the name, the strengthen and forging levels and the base
 * stat. It lists each non-zero gem slot in its own "gemInfo" row, reusing the JewelGrid icons kept
 * in jewelGrids. It then grows the background by the gem count and moves the panel next to the
 * clicked grid, with an extra upward shift that depends on the equipment position and the number
 * of gems.
 */
using UnityEngine;

/// <summary>
/// @brief 装备界面模块	
/// </summary>
public class EquipInfoPanel : AppModule
{
    #region 组件

    //物品表格组件
    ItemGrid itemGrid;
    UILabel nameTxt, strengthLevelTxt, refiningLevelTxt, propTxt, gemPropTxt;
    UISprite bgSprite, bgSprite1;
    /// <summary>
    /// Gem icons indexed by display row. OnShow creates each one the first time its row is needed
    /// and keeps it for later shows, so a row never gets a second icon.
    /// </summary>
    JewelGrid[] jewelGrids = new JewelGrid[5];
    #endregion

    #region 建造与销毁
    protected override void OnAwake()
    {
        bgSprite = transform.Find("bg").gameObject.GetComponent<UISprite>();
        bgSprite1 = transform.Find("bg1").gameObject.GetComponent<UISprite>();
        nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        strengthLevelTxt = transform.Find("strengthLevelTxt").gameObject.GetComponent<UILabel>();
        refiningLevelTxt = transform.Find("refiningLevelTxt").gameObject.GetComponent<UILabel>();
        propTxt = transform.Find("propTxt").gameObject.GetComponent<UILabel>();
        gemPropTxt = transform.Find("gemPropTxt").gameObject.GetComponent<UILabel>();
        gemPropTxt.gameObject.SetActive(false);
        for (int i = 0; i < 5; ++i)
        {
            transform.Find("gemInfo" + i).gameObject.SetActive(false);
        }
    	// These are the heights with no gems. OnShow resets the sprites to the same values before
    	// it adds the height of the gem rows.
    	bgSprite1.height = 260;
    	bgSprite.height = 290;
        itemGrid = ItemGrid.GetItemGrid();
    	itemGrid.SetCountLableActive(false);
        itemGrid.transform.parent = transform;
        itemGrid.transform.localPosition = new Vector3(-285, 400);
    	itemGrid.transform.localScale *= 0.88f;	//缩小0.88
        itemGrid.Select = false;
        NguiUtil.BringToTop(this.gameObject, itemGrid.gameObject);
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("基础属性：");
		transform.Find("gemPropTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("镶嵌属性：");
        base.OnAwake();
    }
    protected override void OnShow()
    {
        EquipGrid equipGrid = data as EquipGrid;
        EquipItemInfo equipInfo = equipGrid.Info;
        itemGrid.Info = equipInfo;
        nameTxt.text = ConfigManager.Instance.itemConfMap[equipInfo.ID].Name;
        // The level is appended only when it is positive, so level 3 gives "Name+3" and level 0
        // leaves the plain name.
        if (equipInfo.strengthen_level > 0)
            nameTxt.text += "+" + equipInfo.strengthen_level;
        strengthLevelTxt.text = LanguageXml.GetLanguage("强化等级：") + equipInfo.strengthen_level;
        refiningLevelTxt.text = LanguageXml.GetLanguage("锻造等级：") + equipInfo.refiningLevel;
        //计算装备基础属性
        propTxt.text = EquipManager.getEquipAttributeName(equipInfo.ID) + "+" +
            EquipManager.getEquipGrowAttribute(EquipManager.getEquipPos(equipInfo.ID), equipInfo.upgrade_level, equipInfo.strengthen_level);
        int gemNum = equipInfo.jewel_slots.Count;
        Stone stone;
        int i = 0;
        int stoneID, k;
        JewelGrid jewelGrid;
        // This reset runs on every show because the heights are increased further down; without it
        // they would grow each time the panel reopens.
        bgSprite1.height = 260;
        bgSprite.height = 290;
        gemPropTxt.gameObject.SetActive(false);
        for (k = 0; k < 5; ++k)
            transform.Find("gemInfo" + k).gameObject.SetActive(false);
        // Reads exactly five slots, so jewel_slots needs at least five entries. A slot value of 0
        // means empty. i counts only the filled slots, so gems pack into consecutive rows: slots
        // [0, a, 0, b, 0] fill rows 0 and 1.
        for ( k = 0; k < 5; ++k)
        {
            stoneID = equipInfo.jewel_slots[k];
            if (stoneID != 0)
            {
                stone = ConfigManager.Instance.getStoneByID(stoneID);
                jewelGrid = jewelGrids[i];
                if (jewelGrid == null)
                {
                    jewelGrid = JewelGrid.GetJewelGrid();
                    jewelGrid.transform.parent = transform.Find("gemInfo" + i);
                    jewelGrid.transform.localScale *= 0.4f;
                    jewelGrids[i] = jewelGrid;
                }
                jewelGrid.ItemID = stoneID;
                jewelGrid.transform.localPosition = new Vector3(-271, 34);
                transform.Find("gemInfo" + i).gameObject.SetActive(true);
                transform.Find("gemInfo" + i + "/nameTxt").gameObject.GetComponent<UILabel>().text = stone.name;
                transform.Find("gemInfo" + i + "/propTxt").gameObject.GetComponent<UILabel>().text = EquipBaoShiPage.getJewelAttributeName(stone.stoneType) + stone.addProperty;
                ++i;
            }
        }
        // The anchor is the local position of the clicked grid's parent's parent, plus a fixed
        // offset.
        Vector3 pos = equipGrid.transform.parent.parent.transform.localPosition + new Vector3(-210, -100, 0);
        if (i > 0)
        {
            gemPropTxt.gameObject.SetActive(true);
            // The first gem row adds 180 and each further row adds 108. For example, 3 gems add
            // 180 + 2*108 = 396 to both background sprites.
            int addHeight = 180 + (i-1) * 108;
            bgSprite.height += addHeight;
            bgSprite1.height += addHeight;
            int pos1 = EquipManager.getEquipPos(equipInfo.ID);
            // Equipment positions are handled in pairs (0/3, 1/4, 2/5), each with its own
            // threshold. For example, position 1 with 5 gems moves up 110 * (5 - 3) = 220, while
            // position 2 with 2 gems moves up 105.
            if (pos1 == 0 || pos1 == 3)
            {
                if (i > 4)
                {
                    pos += new Vector3(0, 20);
                }
            }
            else if (pos1 == 1 || pos1 == 4)
            {
                if (i > 3)
                {
                    pos += new Vector3(0,  110 * (i - 3));
                }
            }
            else if (pos1 == 2 || pos1 == 5)
            {
                if (i > 1)
                {
                    pos += new Vector3(0, 105 * (i-1));
                }
            }
        }
        transform.localPosition = pos;
    }
    #endregion
}
