/*
 * Shows one reward item as a half-scale ItemGrid icon, with a quality-coloured name and count, a
 * fubenLabel text and an iconSprite marker switched by HasGet. Clicking the icon opens ItemTips
 * for that item.
 */
using UnityEngine;
using ProtoBuf;

public class JyFubenBonusItem : MonoBehaviour {
    private ItemGrid icon;

    public void Awake() {
        icon = ItemGrid.GetItemGrid();
        icon.transform.parent = transform;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = Vector3.one * 0.5f;
        UIEventListener.Get(icon.gameObject).onClick = OnClick;
        // Raises iconSprite above the icon just created, so the HasGet marker draws on top of it.
        NguiUtil.BringToTop(gameObject, transform.Find("iconSprite").gameObject);
    }

    public ItemInfo Info {
        set {
            icon.ItemID = value.ID;
            ItemConf conf = SingletonInstance<ConfigManager>.Instance.itemConfMap[value.ID];
            // The text is the item name, then "x", then the count, so a count of 5 ends in "x5".
            // Its fill and outline colours come from the configured quality.
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = QualityColor.GetColorText(conf.Name + "x" + value.Count, conf.Quality);
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").effectColor = QualityColor.GetOutlineColor(conf.Quality);
        }
    }

    public bool HasGet {
        set {
            transform.Find("iconSprite").gameObject.SetActive(value);
        }
    }

    public string FubenName {
        set {
            CommonUtil.GetComponent<UILabel>(transform, "fubenLabel").text = LanguageXml.GetLanguage("首次通关") + value;
        }
    }

    private void OnClick(GameObject obj) {
        // Clicks are ignored until the icon holds item info.
        if (icon.Info != null) {
            ItemTips.Show(icon.Info.ID);
        }
    }
}
