/*
 * Shop slot used by PipeisaiShopPanel: GetGrid loads the slot prefab and attaches this component,
 * and its Awake builds a nested ItemGrid icon and caches the name, price and sold-out widgets. The
 * panel then pushes data in through the write properties Info, Price and Sellout, which only
 * update those cached widgets.
 */
using System;
using UnityEngine;

public class PipeisaiShopGrid : MonoBehaviour {
	private ItemGrid grid;
	private UILabel nameLabel;
	private UILabel priceLabel;
	private UISprite selloutSprite;

	public static PipeisaiShopGrid GetGrid() {
		GameObject go = Main.Instance.StartLoadGrid("PipeiShopGrid");
		PipeisaiShopGrid grid = go.AddComponent<PipeisaiShopGrid>();
		return grid;
	}
	
	public void Awake() {
		this.grid = ItemGrid.GetItemGrid();
		this.grid.transform.parent = this.transform;
		this.grid.transform.localPosition = new Vector3(-67, 64);
		this.grid.transform.localScale = Vector3.one * 0.8f;
		// Removes the nested item frame's BoxCollider so it has no collider of its own; the panel
		// attaches its click handler to this slot's game object instead.
		GameObject.DestroyImmediate(CommonUtil.GetComponent<BoxCollider>(this.grid.transform, ""));
		NguiUtil.BringToTop(this.gameObject, this.grid.gameObject);
		NguiUtil.BringToTop(this.gameObject, this.transform.Find("selloutSprite").gameObject);

		this.nameLabel = CommonUtil.GetComponent<UILabel>(this.transform, "nameLabel");
		this.priceLabel = CommonUtil.GetComponent<UILabel>(this.transform, "priceLabel");
		this.selloutSprite = CommonUtil.GetComponent<UISprite>(this.transform, "selloutSprite");
	}

	//刷新物品信息
	public ItemInfo Info {
		get {
			return this.grid.Info;
		}
		set {
			this.grid.Info = value;
			ItemConf conf = SingletonInstance<ConfigManager>.Instance.itemConfMap[value.ID];
			//国际化接口
			this.nameLabel.text = QualityColor.GetColorText(conf.Name + "*" + value.Count, conf.Quality);
			this.nameLabel.effectColor = QualityColor.GetOutlineColor(conf.Quality);
		}
	}

	//刷新物品价格
	public string Price {
		set {
			this.priceLabel.text = value;
		}
	}

	//售完显示
	public bool Sellout {
		set {
			this.selloutSprite.gameObject.SetActive(value);
		}
	}
}
