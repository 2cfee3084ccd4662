/*
 * Draws one jewel cell with an icon texture, a quality frame, a name, a count and an experience
 * bar. GetJewelGrid builds the cell from a loaded grid object, and Awake looks up the child
 * widgets that every setter relies on. Icons are loaded by URL from iconID. CacheTexture2D either
 * hands the current texture back to TextureLoader's cache or cancels a pending load, and it runs
 * before a new icon is requested, on Clear and on destroy. Info drives the full display, and
 * setting it to null resets the cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class JewelGrid : MonoBehaviour {
    private UISprite bg;
    private UITexture icon;
    private UISprite up;
    private UILabel name;
    private UILabel countLabel;
    /// <summary>
    /// Holds the seven frames quality_0 to quality_6; a cell shows at most the one whose index
    /// equals the item's quality.
    /// </summary>
    private List<UISprite> qualitySprite;
    private UISprite barBg;
    private UISlider expBar;
    private JewelItemInfo info;
    /// <summary>
    /// Zero means no icon is held or pending; otherwise it is compared with the configured icon so
    /// an unchanged icon is not reloaded.
    /// </summary>
    private int iconID;
    private int showNum;
    private int solt;//格子的序号
    private bool changeUp;//是否显示升级箭头
	
	public static JewelGrid GetJewelGrid() {
		GameObject go = Main.Instance.StartLoadGrid("JewelGrid");
		go.AddComponent<JewelGrid>();
		return go.GetComponent<JewelGrid>();
		
	}
	
    public void Awake() {
        bg = CommonUtil.GetComponent<UISprite>(transform, "bg");
        icon = CommonUtil.GetComponent<UITexture>(transform, "icon");
        up = CommonUtil.GetComponent<UISprite>(transform, "up");
        countLabel = CommonUtil.GetComponent<UILabel>(transform, "count");
        name = CommonUtil.GetComponent<UILabel>(transform, "name");
        barBg = CommonUtil.GetComponent<UISprite>(transform, "BarBg");
        expBar = CommonUtil.GetComponent<UISlider>(transform, "Bar");

        up.gameObject.SetActive(false);

        qualitySprite = new List<UISprite>();
        for (int i = 0; i < 7; i++) {
            UISprite sprite = CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i);
            qualitySprite.Add(sprite);
        }
        // The cell starts empty; CacheTexture2D does nothing here because iconID is still 0.
        Clear();
    }
	
	//置灰色方法
	public void  SetGrey(bool set=false)
	{
		// True tints the icon, the count and all quality frames to 40% grey, and false restores
		// white; the name label and the experience bar keep their colour.
		if(set==true){
			NguiUtil.SetColor(icon.gameObject,new Color(0.4f,0.4f,0.4f));
			NguiUtil.SetColor(countLabel.gameObject,new Color(0.4f,0.4f,0.4f));
			foreach(UISprite sprite in qualitySprite)
			{
				NguiUtil.SetColor(sprite.gameObject,new Color(0.4f,0.4f,0.4f));
			}
		}else
		{
			NguiUtil.SetColor(icon.gameObject,Color.white);
			NguiUtil.SetColor(countLabel.gameObject,Color.white);
			foreach(UISprite sprite in qualitySprite)
			{
				NguiUtil.SetColor(sprite.gameObject,Color.white);
			}
		}
		

	}

    public int getShowNum
    {
        get { return showNum; }
    }

    /// <summary>
    /// Keeps showNum and the label in step, so 5 gives "x5".
    /// </summary>
    public void setCurrentNum(int num) {
        showNum = num;
        this.countLabel.text = "x" + num.ToString();
    }

    public bool ChangeUp {
        get { return changeUp; }
        set {
            this.changeUp = value;
            up.gameObject.SetActive(false);
        }
    }

    public string Name {
        get { return name.text; }
        set { name.text = value; }
    }

    public string Label {
        get { return countLabel.text; }
        set { countLabel.text = value; }
    }

    public int Solt {
        get { return solt; }
        set { this.solt = value; }
    }

    public int ItemID {
        get { return info.ID; }
        set {
            // Replaces info with a new JewelItemInfo holding only the ID; the count is cleared,
            // while the name and experience bar keep what they showed before.
            info = new JewelItemInfo(null);
            info.ID = value;
            countLabel.text = string.Empty;
            ItemConf conf = ItemManager.GetItemConf(info.ID);

            // A new icon is requested only when it differs; the old texture is released first, and
            // OnLoad assigns the new one when it arrives.
            if (conf.Icon != iconID) {
                CacheTexture2D();
                iconID = conf.Icon;
                TextureLoader.Load(AssetUtil.GetItemIconUrl(iconID), OnLoad);
            }
            for (int i = 0; i < 7; i++) {
                CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i).gameObject.SetActive(false);
            }
            // The configured quality must be 0 to 6 to match an existing frame path.
            CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + conf.Quality).gameObject.SetActive(true);
        }

    }

    public JewelItemInfo Info {
        get { return info; }
        set {
            this.info = value;
            if (info != null) {
                // A count is shown only when it is positive; for zero the label is emptied and
                // showNum keeps its previous value.
                if (info.jewel_inBag > 0) {
                    showNum = info.jewel_inBag;
                    countLabel.text = "x" + info.jewel_inBag;

                } else {
                    countLabel.text = string.Empty;
                }
				EquipManager.setEquipQualityName(name,info.Conf.Name,info.Conf.Quality);
                Stone s = SingletonInstance<ConfigManager>.Instance.getStoneByID(info.ID);
				// Progress is the current experience over the stone's total, so 30 of 120 gives a
				// bar value of 0.25.
				expBar.value = (info.exp * 1.0f) / (s.totalExp * 1.0f);
                isShowExp(true);
                ItemConf conf = ItemManager.GetItemConf(info.ID);
                if (conf.Icon != iconID) {
                    CacheTexture2D();
                    iconID = conf.Icon;
                    TextureLoader.Load(AssetUtil.GetItemIconUrl(iconID), OnLoad);
                }
                icon.gameObject.SetActive(true);
                for (int i = 0; i < 7; i++) {
                    CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i).gameObject.SetActive(false);
                }
                CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + conf.Quality).gameObject.SetActive(true);
            } else {
                Clear();
            }
        }

    }

    public void OnDestroy() {
        CacheTexture2D();
    }
	
	public void isShowExp(bool value)
	{
		barBg.gameObject.SetActive(value);
		expBar.gameObject.SetActive(value);
	}

    private void CacheTexture2D() {
        // Nothing is released when no icon was requested or the widget is gone.
        if (iconID > 0 && icon != null) {
            string key = AssetUtil.GetItemIconUrl(iconID);
            // A texture that has arrived is cached under its URL for reuse. Otherwise the load is
            // still pending, and that request for OnLoad is cancelled.
            if (icon.mainTexture != null) {
                TextureLoader.CacheTexture2D(key, icon.mainTexture as Texture2D, 15);
                icon.mainTexture = null;
            } else {
                TextureLoader.CancelLoad(key, OnLoad);
            }
            // Resetting to 0 makes the next ItemID or Info assignment request its icon again.
            iconID = 0;
        }
    }


    public void Clear() {
        CacheTexture2D();

        // This also hides the upgrade arrow.
        ChangeUp = false;
        info = null;
        Name = string.Empty;
        icon.gameObject.SetActive(false);
        countLabel.text = string.Empty;
        isShowExp(false);
        foreach (UISprite sp in qualitySprite) {
            sp.gameObject.SetActive(false);
        }
    }

    void OnLoad(Texture2D texture) {
        // A destroyed UITexture compares equal to null in Unity, so a late load does not touch a
        // removed widget.
        if (icon != null) {
            icon.mainTexture = texture;
            icon.gameObject.SetActive(true);
        }
    }
}
