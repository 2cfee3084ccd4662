/*
 * Drives one book slot in the UI: Awake caches its child widgets, and assigning Info fills the
 * slot from either a bookInfo or an mjLeafInfo. For a bookInfo it looks up the book config by
 * baseid and shows the book's level; for an mjLeafInfo it looks up by itemid and shows no level.
 * Setting Conf in turn sets SerialID, which loads OpenConf. Before a new icon is requested, the
 * old texture goes back to TextureLoader's cache or its pending load is cancelled, and OnLoad
 * places the finished texture. Setting Info to null calls clear, which resets flags, level and
 * texture.
 */
using System;
using UnityEngine;
using ProtoMsg;

public class SecretBookGrid : MonoBehaviour
{
    const int selectEffect = 10001246;

    UITexture iconTexture;
    Transform lockSprite;
    Transform arrowTag;
    UILabel levelLabel;
    Transform rightTag;
    Transform bgSelect;


    private int serialID;
    private SecretBookType type;

    private bool isOpen;
    private bool isSelect;

    private bool isNew;

    private int level;

    private bool rightTagSelect;

    private SecretBookConf conf;

    SecretBookOpenConf openConf;

    NguiParticle particle;

    private object info;

    private bookInfo secretBookInfo;
    private mjLeafInfo secretBookPartInfo;

    private int iconID;
    private string iconUrl;

    /// <summary>
    /// Loads the BookGrid object through Main.Instance, adds this component to it and returns that
    /// component.
    /// </summary>
    public static SecretBookGrid getSecretBookGrid()
    {
        GameObject grid = Main.Instance.StartLoadGrid("BookGrid");
        grid.AddComponent<SecretBookGrid>();
        return grid.GetComponent<SecretBookGrid>();
    }

    /// <summary>
    /// The level and iconTexture children are dereferenced here at once, and clear writes to
    /// lockSprite, levelLabel and iconTexture, so clear must run only after these lookups.
    /// </summary>
    void Awake()
    {
        iconTexture = transform.Find("iconTexture").GetComponent<UITexture>();
        lockSprite = transform.Find("lockSprite");
        arrowTag = transform.Find("arrowTag");
        levelLabel = transform.Find("level").GetComponent<UILabel>();
        rightTag = transform.Find("rightTag");
        bgSelect = transform.Find("bgSelect");

        this.clear();
    }

    /// <summary>
    /// Only a positive id looks up OpenConf in secretBookOpenConfDict; zero or a negative value
    /// leaves OpenConf as it was.
    /// </summary>
    public int SerialID
    {
        set
        {
            serialID = value;
            if (serialID > 0)
            {
                OpenConf = ConfigManager.Instance.secretBookOpenConfDict[serialID];
            }
        }
        get
        {
            return serialID;
        }
    }

    public SecretBookType Type
    {
        set
        {
            type = value;

        }
        get
        {
            return type;
        }
    }

    /// <summary>
    /// Only an actual change touches bgSelect, and a grid without a bgSelect child just records the
    /// flag.
    /// </summary>
    public bool IsSelect
    {
        set
        {
            if (isSelect != value)
            {
                isSelect = value;
                if (isSelect)
                {
                    if (bgSelect != null)
                    {
                        bgSelect.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (bgSelect != null)
                    {
                        bgSelect.gameObject.SetActive(false);
                    }
                }
            }
        }

        get
        {
            return isSelect;
        }
    }

    /// <summary>
    /// The lock sprite is shown exactly when the grid is not open; clear sets this to true, so a
    /// cleared grid shows no lock.
    /// </summary>
    public bool IsOpen
    {
        set
        {
            isOpen = value;
            lockSprite.gameObject.SetActive(!isOpen);
        }

        get
        {
            return isOpen;
        }
    }

    public bool IsNew
    {
        set
        {
            isNew = value;
            if (arrowTag != null)
            {
            }
        }

        get
        {
            return isNew;
        }
    }

    /// <summary>
    /// A positive level, for example 5, is written as "Lv 5" and activates the label; zero or less
    /// only blanks the text.
    /// </summary>
    public int Level
    {
        set
        {
            level = value;
            if (level > 0)
            {
                levelLabel.text = "Lv " + level;
                levelLabel.gameObject.SetActive(true);
            }
            else
            {
                levelLabel.text = string.Empty;
            }
            
        }

        get
        {
            return level;
        }
    }

    public bool RightTagSelect
    {
        set
        {
            if (rightTagSelect != value)
            {
                rightTagSelect = value;
                // Uses Unity's implicit bool test, so a missing or destroyed rightTag is skipped
                // while the flag is still stored.
                if (rightTag)
                {
                    rightTag.gameObject.SetActive(rightTagSelect);

                }
            }
        }

        get
        {
            return rightTagSelect;
        }
    }

    /// <summary>
    /// Setting Conf copies its serialID into SerialID, which then looks up OpenConf.
    /// </summary>
    public SecretBookConf Conf
    {
        get
        {
            return conf;
        }

        set
        {
            conf = value;

            SerialID = conf.serialID;
        }
    }

    public SecretBookOpenConf OpenConf
    {
        get
        {
            return openConf;
        }
        set
        {
            openConf = value;

        }
    }

    /// <summary>
    /// For a bookInfo or an mjLeafInfo the getter returns the typed field, which the setter filled
    /// from the same object; anything else comes back as stored.
    /// </summary>
    public object Info
    {
        get
        {
            if (info is bookInfo)
            {
                return secretBookInfo;
            }
            else if (info is mjLeafInfo)
            {
                return secretBookPartInfo;
            }
            return info;
        }

        set
        {
            // Compared by reference, so assigning the same object again does nothing, while a new
            // object with equal content is loaded again.
            if (info != value)
            {
                info = value;

                if (info == null)
                {
                    clear();
                }
                else if (info is bookInfo)
                {
                    secretBookInfo = info as bookInfo;
                    Type = SecretBookType.secretBook;
                    // Book configs are keyed by baseid for a bookInfo and by itemid for an
                    // mjLeafInfo.
                    Conf = ConfigManager.Instance.SecretBookConfDict[(int)secretBookInfo.baseid];
                    IsNew = secretBookInfo.isnew;
                    // When the icon id changes, the current texture is cached or its load
                    // cancelled before the new url is requested, so only the new icon's OnLoad
                    // lands on the widget.
                    if (iconID != Conf.icon)
                    {
                        CacheTexture2D();
                        iconID = Conf.icon;
                        iconUrl = AssetUtil.GetItemIconUrl(iconID);
                        TextureLoader.Load(iconUrl, OnLoad);
                    }

                    loadIcon();

                    showSecretBook();
                }
                else if (info is mjLeafInfo)
                {
                    secretBookPartInfo = info as mjLeafInfo;
                    Conf = ConfigManager.Instance.SecretBookConfDict[(int)secretBookPartInfo.itemid];
                    Type = SecretBookType.secretBookPart;
                    if (iconID != Conf.icon)
                    {
                        CacheTexture2D();
                        loadIcon();
                    }
                    // A part shows no level, since showSecretBookPart sets Level to 0.
                    showSecretBookPart();
                }


            }
           
        }
    }

    /// <summary>
    /// Records the new iconID before loading, so a second call with the same Conf starts no
    /// duplicate load.
    /// </summary>
    void  loadIcon() 
    {
        if (iconID != Conf.icon)
        {
            iconID = Conf.icon;
            TextureLoader.Load(AssetUtil.GetItemIconUrl(iconID), OnLoad);
        }
    }

    /// <summary>
    /// A texture already on the widget is handed to TextureLoader's cache under its icon url with
    /// 15f as the cache argument, and iconID is reset to 0 so the next loadIcon requests again;
    /// with no texture yet, a load may still be pending, so that OnLoad callback is cancelled
    /// instead.
    /// </summary>
    void CacheTexture2D()
    {
        if ((iconID > 0) && (iconTexture != null))
        {
            string url = AssetUtil.GetItemIconUrl(iconID);

            if (iconTexture.mainTexture != null)
            {
                TextureLoader.CacheTexture2D(url, (Texture2D)iconTexture.mainTexture, 15f);
                iconTexture.mainTexture = null;

                iconID = 0;
            }
            else
            {
                TextureLoader.CancelLoad(url, OnLoad);
            }
        }
    }

    void OnLoad(Texture2D texture)
    {
        // A null texture is ignored, leaving whatever the widget already showed.
        if (texture != null)
        {
            iconTexture.mainTexture = texture;
        }
    }

    void showSecretBook()
    {
        Level =(int) secretBookInfo.level;
    }

    void showSecretBookPart()
    {
        Level =0;
    }

    /// <summary>
    /// Sets info directly instead of going through Info, and resets the rest through the property
    /// setters so the lock, selection frame, right tag and level label update too.
    /// </summary>
    void clear()
    {
        info = null;
        secretBookInfo = null;
        secretBookPartInfo = null;

        iconID = 0;
        IsOpen = true;
        IsSelect = false;
        IsNew = false;
        RightTagSelect = false;
        Level = 0;
        iconTexture.mainTexture = null;
        
    }

}
