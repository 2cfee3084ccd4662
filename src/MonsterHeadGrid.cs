/*
 * Shows a monster's head icon. The static factory loads the grid object and attaches this
 * component. Assigning Info looks up the hero's actionId in npcMap and loads that icon, while
 * assigning null hides the icon and keeps the previous info.
 */
using UnityEngine;

public class MonsterHeadGrid : MonoBehaviour {
	private static GameObject go;
	private WWW www;
	private AIHeroInfo info;
	private int iconID;
	private UITexture icon;

	public static MonsterHeadGrid GetMonsterHeadGrid () {
		go = Main.Instance.StartLoadGrid ("MonsterHeadGrid");
		go.AddComponent<MonsterHeadGrid> ();
		return go.GetComponent<MonsterHeadGrid> ();
	}

	public void Awake () {
		icon = CommonUtil.GetComponent<UITexture> (transform, "icon");
	}

	public AIHeroInfo Info {
		get {
			return info;
		}
		set {
			if (value != null) {
				info = value;
				icon.gameObject.SetActive (true);
				int newID = SingletonInstance<ConfigManager>.Instance.npcMap[info.HeroID].actionId;
				icon.gameObject.SetActive (true);
				// Loading only on a changed ID keeps repeated assignments of the same hero from
				// fetching the icon again.
				if (newID != iconID) {
					iconID = newID;
					TextureLoader.Load (AssetUtil.GetHeroNormalIconUrl (iconID), OnLoad);
				}
			} else {
				icon.gameObject.SetActive (false);
			}
		}
	}

	private void OnLoad (Texture2D texture) {
		if (icon != null) {
			icon.mainTexture = texture;
		}
	}
}
