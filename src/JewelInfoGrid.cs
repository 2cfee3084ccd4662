/*
 * Shows one jewel's icon, coloured name and a single attribute-bonus line. GetJewelInfoGrid loads
 * the "EquipJewelInfoGrid" prefab, attaches this component and passes it to onComplete. Setting
 * ItemID reads the stone and item configs, starts the icon load and writes "attribute prefix +
 * value", where the value is the stone's addProperty raised by the hero-star bonus. HeroStar has
 * to be set before ItemID, because the text is computed only once, during that assignment.
 */
using UnityEngine;
using System;

public class JewelInfoGrid : MonoBehaviour {
    private UITexture jewel;
    private UILabel name;
    private UILabel currentNum;
    private uint fenglingLevel;
    private int itemID;
	private int iconID;
    private int heroStar;

	public static void GetJewelInfoGrid(Action<JewelInfoGrid> onComplete) {
        Main.Instance.StartLoad("EquipJewelInfoGrid", delegate(GameObject go, string type) {
            // onComplete receives the new component and must not be null.
            onComplete(go.AddComponent<JewelInfoGrid>());
        });
	}

    public void Awake() {
        jewel = transform.Find("iconbg/jewel").GetComponent<UITexture>();
        name = transform.Find("name").GetComponent<UILabel>();
        currentNum = transform.Find("currentNum").GetComponent<UILabel>();
        Clear();
    }

    /// <summary>
    /// It is read only while ItemID is being assigned, so a later change does not refresh the text.
    /// </summary>
    public int HeroStar
    {
        get { return heroStar;}
        set { heroStar = value; }
    }

    public int ItemID {
        get { return iconID; }
        set {
            itemID = value;
			Stone stoneData = SingletonInstance<ConfigManager>.Instance.getStoneByID(value);
            int type = stoneData.stoneType;
            string typeName = getJewelAttributeName(type);
			ItemConf itemData = SingletonInstance<ConfigManager>.Instance.getItemByID(value);
            iconID = itemData.Icon;
			// Each assignment requests the icon without releasing any earlier texture.
			TextureLoader.Load(AssetUtil.GetItemIconUrl(iconID), OnLoad);
            EquipManager.setEquipQualityName(name,itemData.Name,itemData.Quality);
            // The star bonus is treated as a percentage: an addProperty of 50 with a bonus of 20
            // gives 50 × 1.2 = 60.
            float currentNumber = stoneData.addProperty*(1 + HeroShengjieXML.GetHeroAddByStar(heroStar)*0.01f) ;
            // Fractions are dropped, so 50 × 1.15 = 57.5 is shown as 57.
            currentNumber = Mathf.FloorToInt(currentNumber);
            currentNum.text = typeName + currentNumber.ToString();
        }
    }

    private float getSealCoef(int level) {
        float attrCo;
        switch (level) {
            case 6:
                attrCo = 1f * SingletonInstance<ConfigManager>.Instance.getSealByLevel(
                    (int)fenglingLevel).attr_add_6 / 1000f;
                break;
            case 7:
                attrCo = SingletonInstance<ConfigManager>.Instance.getSealByLevel(
                    (int)fenglingLevel).attr_add_7 / 1000f;
                break;
            case 8:
                attrCo = SingletonInstance<ConfigManager>.Instance.getSealByLevel(
                    (int)fenglingLevel).attr_add_8 / 1000f;
                break;
            case 9:
                attrCo = SingletonInstance<ConfigManager>.Instance.getSealByLevel(
                    (int)fenglingLevel).attr_add_9 / 1000f;
                break;
            case 10:
                attrCo = SingletonInstance<ConfigManager>.Instance.getSealByLevel(
                    (int)fenglingLevel).attr_add_10 / 1000f;
                break;
            default:
                attrCo = 1;
                break;
        }
        return attrCo;
    }
    void OnLoad(Texture2D texture) {
        if (jewel != null) {
            // The loaded texture replaces whatever the icon showed before.
            jewel.mainTexture = texture;
        }
    }

    public void Clear() {
		iconID = 0;
        jewel.mainTexture = null;
    }


    /// <summary>
    /// Maps stone types 1 to 5 to a localized attribute prefix. Any other type logs a localized
    /// error and returns an empty string, so the line shows only the number.
    /// </summary>
    public string getJewelAttributeName(int type) {
        switch (type) {
            case 1:
              return  LanguageXml.GetLanguage("外攻："); 
            case 2:
                return LanguageXml.GetLanguage("内攻：");
            case 3:
                return LanguageXml.GetLanguage("外防：");
            case 4:
                return LanguageXml.GetLanguage("内防：");
            case 5:
                return LanguageXml.GetLanguage("生命：");
            default:
                Debug.Log(LanguageXml.GetLanguage("装备ID错误！"));
                return string.Empty;
        }
    }

}
