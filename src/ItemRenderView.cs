/*
 * Binds one item slot widget to item data. The constructor finds the background, selection frame,
 * icon and count label under the given object. The ItemID or Info setters then fill the count text
 * and request the icon texture, which OnLoad applies. The last requested icon ID is cached, so
 * assigning items that share an icon skips the reload.
 */
using UnityEngine;

public class ItemRenderView : MonoBehaviour {
	private GameObject _res;
	private WWW www;
	private UISprite bg;
	private UISprite bgSelect;
	private UITexture icon;
	private UILabel countLabel;
	private ItemInfo info;
	private int iconID;
	private bool select;

	public ItemRenderView (GameObject res) {
		_res = res;
		InitView ();
	}

	private void InitView () {
		bg = CommonUtil.GetComponent<UISprite> (_res.transform, "bg");
		bgSelect = CommonUtil.GetComponent<UISprite> (_res.transform, "bgSelect");
		icon = CommonUtil.GetComponent<UITexture> (_res.transform, "icon");
		countLabel = CommonUtil.GetComponent<UILabel> (_res.transform, "count");
	}

	public int ItemID {
		get {
			return info.ID;
		}
		set {
			// A fresh ItemInfo carrying only the ID replaces any earlier one, so Info afterwards
			// holds no count from previous data.
			info = new ItemInfo (null);
			info.ID = value;
			countLabel.text = string.Empty;
			int newID = ItemManager.GetItemConf (info.ID).Icon;
			if (newID != iconID) {
				iconID = newID;
				TextureLoader.Load (AssetUtil.GetItemIconUrl (iconID), OnLoad);
			}
		}
	}

	public ItemInfo Info {
		get {
			return info;
		}
		set {
			info = value;
			int newID = ItemManager.GetItemConf (info.ID).Icon;
			// Only a positive count is shown, e.g. Count 3 gives "x3"; zero or less leaves the
			// label empty.
			if (info.Count > 0) {
				countLabel.text = "x" + info.Count;
			} else {
				countLabel.text = string.Empty;
			}
			if (newID != iconID) {
				iconID = newID;
				TextureLoader.Load (AssetUtil.GetItemIconUrl (iconID), OnLoad);
			}
		}
	}

	public string Label {
		get {
			return countLabel.text;
		}
		set {
			countLabel.text = value;
		}
	}

	public void countLabelEnabled (bool value) {
		countLabel.enabled = value;
	}

	public bool Select {
		get {
			return select;
		}
		set {
			select = value;
			// bgSelect is optional; without it only the flag changes.
			if (bgSelect) {
				bgSelect.gameObject.SetActive (select);
			}
		}
	}

	/// <summary>
	/// iconID is reset, so assigning the same item again after Clear reloads the emptied icon.
	/// </summary>
	public void Clear () {
		info = null;
		Select = false;
		icon.mainTexture = null;
		iconID = -1;
		countLabel.text = string.Empty;
	}

	private void OnLoad (Texture2D texture) {
		if (icon != null) {
			icon.mainTexture = texture;
		}
	}

	public void Show () {
		_res.gameObject.SetActive (true);
	}

	public void Hide () {
		_res.gameObject.SetActive (false);
	}
}
