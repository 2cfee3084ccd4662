/*
 * A reusable UI cell that shows one equipment item: its icon texture, strengthen level, a
 * selection highlight, a red dot and one of seven quality frames. GetEquipGrid loads the prefab
 * and attaches the component, and Awake finds the child widgets and resets the cell through Clear.
 * Setting ItemID or Info looks up the item config, reloads the icon only when the config's icon
 * differs from iconID, and shows the frame named after the config's Quality. Whenever the icon
 * changes, the cell is cleared or the object is destroyed, the current icon goes through
 * CacheTexture2D, which returns a loaded texture to the loader's cache or cancels a pending load.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipGrid : MonoBehaviour
{
    private UISprite bg;
    private UISprite bgSelect;

    private UITexture icon;
    private UILabel level;
    /// <summary>
    /// Seven frames, quality_0 to quality_6, in index order; Clear treats index 0 as the default
    /// frame.
    /// </summary>
    private List<UISprite> qualitySprite;

    private UISprite redPoint;
    private EquipItemInfo info;

    /// <summary>
    /// Icon id whose texture the icon widget holds or is loading; 0 means none, and CacheTexture2D
    /// sets it back to 0 when it releases the icon.
    /// </summary>
    private int iconID;

    public static EquipGrid GetEquipGrid()
    {
        // The loaded prefab gets the component added here, and the new component is then fetched
        // back.
        GameObject go = Main.Instance.StartLoadGrid("EquipGrid");
        go.AddComponent<EquipGrid>();
        return go.GetComponent<EquipGrid>();
    }

    public void Awake()
    {
        bg = CommonUtil.GetComponent<UISprite>(transform, "bg");
        bgSelect = CommonUtil.GetComponent<UISprite>(transform, "bgSelect");
        icon = CommonUtil.GetComponent<UITexture>(transform, "icon");
        level = CommonUtil.GetComponent<UILabel>(transform, "level");
        redPoint = CommonUtil.GetComponent<UISprite>(transform, "redPoint");
        // The red dot is scaled relative to its size in the prefab.
        redPoint.transform.localScale *= 1.11f;

        qualitySprite = new List<UISprite>();
        for (int i = 0; i < 7; i++)
        {
            var s = CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i);
            qualitySprite.Add(s);
        }
        // Clear runs last because it needs icon, level, bgSelect and the finished qualitySprite
        // list.
        Clear();
    }

    public void isShowRedPoint(bool value)
    {
        redPoint.gameObject.SetActive(value);
    }

    public string Level
    {
        get { return level.text; }
        set { level.text = value; }
    }

    public bool Select
    {
        get { return bgSelect.gameObject.activeSelf; }
        set { bgSelect.gameObject.SetActive(value); }
    }

    public float SetBgSelectScale
    {
        // Multiplies the current scale, so repeated sets compound: setting 1.2 twice gives 1.44.
        set { bgSelect.transform.localScale *= value; }
    }

    public int ItemID
    {
        get { return info.ID; }
        set
        {
            // A fresh info holds only the ID, so no strengthen level exists and the level label is
            // emptied.
            info = new EquipItemInfo(null);
            info.ID = value;
            level.text = string.Empty;

            ItemConf conf = ItemManager.GetItemConf(info.ID);
            // The icon is reloaded only when it changes. If iconID is already 12 and the config's
            // Icon is 12, the texture stays. If the Icon is 15, icon 12 goes back through
            // CacheTexture2D, which zeroes iconID, before 15 is loaded.
            if (conf.Icon != iconID)
            {
                CacheTexture2D();
                iconID = conf.Icon;
                TextureLoader.Load(AssetUtil.GetItemIconUrl(iconID), OnLoad);
            }
            // Every frame is hidden, then only the one named after conf.Quality is shown; it is
            // found by child name, not taken from the list.
            foreach (var s in qualitySprite)
            {
                s.gameObject.SetActive(false);
            }

            if (conf.Type == 3001) //宝物
            {
                CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + conf.Quality).gameObject.SetActive(true);
            }
            else
            {
                CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + conf.Quality).gameObject.SetActive(true);
            }
        }
    }

    public EquipItemInfo Info
    {
        get { return info; }
        set
        {
            info = value;
            // Assigning null clears the cell and leaves info null.
            if (info == null) {
                Clear();
                return;
            }

            // Only a positive strengthen level is shown; a level of 0 leaves the label empty.
            if (info.strengthen_level > 0)
            {
                level.text = info.strengthen_level.ToString();
            }
            else
            {
                level.text = string.Empty;
            }

            ItemConf conf = ItemManager.GetItemConf(info.ID);
            if (conf.Icon != iconID)
            {
                CacheTexture2D();
                iconID = conf.Icon;
                string url = AssetUtil.GetItemIconUrl(iconID);
                TextureLoader.Load(url, OnLoad);
            }

            foreach(var s in qualitySprite)
            {
                s.gameObject.SetActive(false);
            }

            if (conf.Type == 3001) //宝物
            {
                CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + conf.Quality).gameObject.SetActive(true);
            }
            else
            {
                CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + conf.Quality).gameObject.SetActive(true);
            }
        }
    }

    private void CacheTexture2D()
    {
        // With no icon held there is nothing to release.
        if (iconID > 0)
        {
            string key = AssetUtil.GetItemIconUrl(iconID);
            // A texture that has arrived is handed to the loader's cache with a 15f argument and
            // detached from the widget. If it has not arrived, the pending load is cancelled so
            // OnLoad cannot later apply an outdated icon.
            if (icon.mainTexture != null)
            {
                TextureLoader.CacheTexture2D(key, icon.mainTexture as Texture2D, 15f);
                icon.mainTexture = null;
                iconID = 0;
            }
            else
            {
                TextureLoader.CancelLoad(key, OnLoad);
                iconID = 0;
            }
        }
    }

    public void OnDestroy()
    {
        // Releases the held icon texture or pending load along with the object.
        CacheTexture2D();
    }

    public void Clear()
    {
        CacheTexture2D();
        info = null;
        Select = false;
        level.text = string.Empty;
        foreach (var s in qualitySprite)
        {
            s.gameObject.SetActive(false);
        }
        // quality_0 is the frame an empty cell shows.
        qualitySprite[0].gameObject.SetActive(true);
    }

    private void OnLoad(Texture2D texture)
    {
        // In Unity a destroyed widget compares equal to null, so a load that finishes after
        // teardown is ignored.
        if (icon != null)
        {
            icon.mainTexture = texture;
        }
    }
}
