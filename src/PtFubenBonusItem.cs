/*
 * Shows one reward item as a half-scale ItemGrid icon, with a quality-coloured "name x count"
 * label and a getted marker set by SetIsGetted. Clicking the icon opens ItemTips for that item.
 */
using UnityEngine;
using ProtoBuf;

public class PtFubenBonusItem : MonoBehaviour {
    private GameObject getted;
    private ItemGrid icon;

    public void Awake() {
        icon = ItemGrid.GetItemGrid();
        icon.transform.parent = transform;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localScale = Vector3.one * 0.5f;
        UIEventListener.Get(icon.gameObject).onClick = OnClick;
    }

    public ItemInfo Info {
        set {
            icon.ItemID = value.ID;
            ItemConf conf = SingletonInstance<ConfigManager>.Instance.itemConfMap[value.ID];
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = QualityColor.GetColorText(conf.Name + "x" + value.Count, conf.Quality);
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").effectColor = QualityColor.GetOutlineColor(conf.Quality);
        }
    }

    public void SetIsGetted(bool isGetted) {
        // On every call the marker is looked up and raised above the icon before its visibility is
        // set.
        GameObject obj = transform.Find("getted").gameObject;
        NguiUtil.BringToTop(gameObject, obj.gameObject);
        obj.SetActive(isGetted);
    }

    private void OnClick(GameObject obj) {
        // Clicks are ignored until the icon holds item info.
        if (icon.Info != null) {
            ItemTips.Show(icon.Info.ID);
        }
    }
}
