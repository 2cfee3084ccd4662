/*
 * Builds one shop-entry object from the "QualifyingShopGrid" prefab and fills its labels and
 * sprites, then attaches this component so the item icon can load later. The static show method
 * does all the synchronous setup and hands the item config, reward id and index to the new
 * component. Unity then calls Start, which picks an icon URL from the item type and asks
 * TextureLoader for it. OnLoad puts the texture on the icon. bgColor and numToText are static
 * helpers that turn a quality value or a level number into a sprite name or a coloured label.
 */
using System;
using UnityEngine;

public class QualifyingShopGridPanel : MonoBehaviour
{
	public int index;
	string url;
    public int rewardID;
    public UITexture icon;
    public ItemConf itemConf;
    public UISprite heroPart;

    /// <summary>
    /// Returns the filled grid object; the caller must parent and position it. Store types not
    /// listed in the switch leave the currency sprite as the prefab has it.
    /// </summary>
    public static GameObject show(TotalStoreXML.STORE_TYPE childStore, ItemConf conf, string name, int nums, int prize, bool canUse, int haveUnions, int rewardID, int i = -1, int zhanGongLevel = -1, int pipeiLevel = -1)
	{
		GameObject grid = Main.Instance.StartLoadGrid ("QualifyingShopGrid");
        
        switch (childStore)
        {
            case TotalStoreXML.STORE_TYPE.zhenYing:
                grid.transform.Find("Background/icon").GetComponent<UISprite>().spriteName = "zyb";
                break;
            case TotalStoreXML.STORE_TYPE.menPai:
                grid.transform.Find("Background/icon").GetComponent<UISprite>().spriteName = "mpb";
                break;
            case TotalStoreXML.STORE_TYPE.shanZhuang:
                grid.transform.Find("Background/icon").GetComponent<UISprite>().spriteName = "szb";
                break;
            case TotalStoreXML.STORE_TYPE.ziJin:
                grid.transform.Find("Background/icon").GetComponent<UISprite>().spriteName = "zjb";
                break;
            case TotalStoreXML.STORE_TYPE.piPei:
                grid.transform.Find("Background/icon").GetComponent<UISprite>().spriteName = "jfb";
                break;
            case TotalStoreXML.STORE_TYPE.suipian:
                grid.transform.Find("Background/icon").GetComponent<UISprite>().spriteName = "spb";
                break;
        }

        // The camp node is only switched on here; when zhanGongLevel is 0 or -1, the node keeps
        // the active state it has in the prefab.
        if (zhanGongLevel > 0)
        {
            grid.transform.Find("Background/camp").gameObject.SetActive(true);
            grid.transform.Find("Background/camp/level").GetComponent<UILabel>().text = numToText(zhanGongLevel);
        }
        
        grid.transform.Find("Background/camp/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("战功         可兑换");
        grid.transform.Find("Background/pipei/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("战功         可兑换");
        // conf is read here and again below, so a null conf throws before the component is added.
        grid.transform.Find("name").gameObject.GetComponent<UILabel>().text = QualityColor.GetColorText(name,conf.Quality);
        grid.transform.Find("nums").gameObject.GetComponent<UILabel>().text = QualityColor.GetColorText("*" + nums.ToString(),conf.Quality);
		grid.transform.Find("icon/Label").gameObject.GetComponent<UILabel>().text = nums.ToString();
        grid.transform.Find("icon/Sprite").gameObject.GetComponent<UISprite>().spriteName = bgColor(conf.Quality);

		grid.transform.Find("Background/prize").gameObject.GetComponent<UILabel>().text = prize.ToString();
		// The price turns red only when the player has less than the price: with haveUnions 80 and
		// prize 100 it is red, and with 100 and 100 it is white.
		grid.transform.Find("Background/prize").gameObject.GetComponent<UILabel>().color = haveUnions < prize? Color.red:Color.white;	
		// The "over" overlay is hidden by scaling it to zero, not by deactivating it; when canUse
		// is false it shows at full scale.
		grid.transform.Find("over").localScale = !canUse? Vector3.one:Vector3.zero;
		
		// Unity calls Start after show returns, so the fields set below are already filled when
		// Start reads itemConf and heroPart.
		QualifyingShopGridPanel instance = grid.AddComponent<QualifyingShopGridPanel>();
		instance.icon = grid.transform.Find ("icon").gameObject.GetComponent<UITexture>();
        instance.heroPart = grid.transform.Find("icon/heroPart").gameObject.GetComponent<UISprite>();
        instance.itemConf = conf;
        instance.rewardID = rewardID;
		instance.index = i;
		return grid;
	}

	void Start () 
	{
        // With no item config, no icon request is made and the texture stays as it is in the
        // prefab.
        if (itemConf != null)
        {
            //英雄
            if (itemConf.Type == 2001)
            {
                heroPart.gameObject.SetActive(true);
                url = AssetUtil.GetHeroNormalIconUrl(itemConf.Icon);
            }
            //宝物
            else if (itemConf.Type == 2003)
            {
                url = AssetUtil.GetHeroNormalIconUrl(itemConf.Icon);
            }
            //其他
            else
            {
                url = AssetUtil.GetItemIconUrl(itemConf.Icon);
            }
  
            // The load finishes in OnLoad, which may run after the grid has been changed or the
            // icon cleared.
            TextureLoader.Load(url, OnLoad);
        }   
	}

    void OnLoad(Texture2D texture)
    {
        // The guard leaves the callback harmless when the icon reference is missing.
        if(icon != null)
        {
            icon.mainTexture = texture;
        }
    }

    /// <summary>
    /// Quality is shifted by one before the switch, so quality 0..6 maps to cases 1..7. For
    /// example, quality 3 becomes case 4, "iconzi_bg". Quality 0 and every value outside that range
    /// give "icon_bg".
    /// </summary>
    public static string bgColor(int quality)
    {
        switch ((quality + 1))
        {
            case 1:
                return "icon_bg";
     
            case 2:
                return "iconlv_bg";
     
            case 3:
                return "iconlan_bg";
   
            case 4:
                return "iconzi_bg";
  
            case 5:
                return "iconhuang_bg";
     
            case 6:
                return "iconchen_bg";
      
            case 7:
                return "iconhong_bg";
   
            default:
                return "icon_bg";

        }
    }

    /// <summary>
    /// Levels 1 to 6 become language strings and any other value gives an empty string.
    /// GetColorText then colours the result using the level number as the quality, so level 3 takes
    /// the colour of quality 3. show only calls this when the level is above 0.
    /// </summary>
    static string numToText(int num)
    {
        string str = string.Empty;
        switch (num)
        {
            case 1:
                str = LanguageXml.GetLanguage("一级");
                break;
            case 2:
                str = LanguageXml.GetLanguage("二级");
                break;
            case 3:
                str = LanguageXml.GetLanguage("三级");
                break;
            case 4:
                str = LanguageXml.GetLanguage("四级");
                break;
            case 5:
                str = LanguageXml.GetLanguage("五级");
                break;
            case 6:
                str = LanguageXml.GetLanguage("六级");
                break;
            default:
                str = string.Empty;
                break;
        }

        return QualityColor.GetColorText(str, num);
    }

    /// <summary>
    /// Values 0 to 5 pick a tier name from the language table. Any other value produces only the
    /// suffix string, with no tier name.
    /// </summary>
    static string PipeiLevelToText(int num)
    {
        string str = string.Empty;
        switch (num)
        {
            case 0:
                str = LanguageXml.GetLanguage("英勇青铜");
                break;
            case 1:
                str = LanguageXml.GetLanguage("不屈白银");
                break;
            case 2:
                str = LanguageXml.GetLanguage("荣耀黄金");
                break;
            case 3:
                str = LanguageXml.GetLanguage("华丽铂金");
                break;
            case 4:
                str = LanguageXml.GetLanguage("璀璨钻石");
                break;
            case 5:
                str = LanguageXml.GetLanguage("最强王者");
                break;
            default:
                str = string.Empty;
                break;
        }

        return str + LanguageXml.GetLanguage("可购买");
    }
}
