/*
 * Draws one selectable item cell. Show(ItemInfo) fills in the quality-coloured name and count,
 * chooses an icon URL from the item type and loads that texture asynchronously into the cell's
 * icon. Clicking the cell opens the UI_LIANHUA_SELECT module with the item's config. A null item
 * hides the cell.
 */
using System;
using UnityEngine;

public class LianhuaGrid : MonoBehaviour
{
	/// <summary>
	/// URL of the most recently requested icon.
	/// </summary>
	private string url;

	public int rewardID;

	public UITexture icon;

	public ItemConf itemConf;

	public UISprite heroPart;

	private UILabel nameTxt;

	private UILabel countTxt;

	private UILabel count2Txt;

	private UISprite qualitySprite;

	public int itemCount;

	private void Awake()
	{
		this.nameTxt = base.transform.Find("name").gameObject.GetComponent<UILabel>();
		this.countTxt = base.transform.Find("nums").gameObject.GetComponent<UILabel>();
		this.count2Txt = base.transform.Find("icon/Label").gameObject.GetComponent<UILabel>();
		this.qualitySprite = base.transform.Find("icon/Sprite").gameObject.GetComponent<UISprite>();
		this.icon = base.transform.Find("icon").gameObject.GetComponent<UITexture>();
		this.heroPart = base.transform.Find("icon/heroPart").gameObject.GetComponent<UISprite>();
		UILabel selectLabel = base.transform.Find("btnsele/text").GetComponent<UILabel>();
		selectLabel.text = LanguageXml.GetLanguage("选择");
	}

	/// <summary>
	/// A null info only deactivates the cell; the earlier itemConf, count and click handler stay as
	/// they were.
	/// </summary>
	public void Show(ItemInfo info)
	{
		bool noInfo = info == null;
		if (noInfo)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.onSelectItem);
			this.itemConf = info.Conf;
			this.itemCount = info.Count;
			this.nameTxt.text = QualityColor.GetColorText(this.itemConf.Name, this.itemConf.Quality);
			// The count appears twice: with a count of 3 the coloured label reads "*3" and the
			// label on the icon reads "3".
			this.countTxt.text = QualityColor.GetColorText("*" + this.itemCount.ToString(), this.itemConf.Quality);
			this.count2Txt.text = this.itemCount.ToString();
			this.qualitySprite.spriteName = QualifyingShopGridPanel.bgColor(this.itemConf.Quality);
			// Type 2001 turns on the heroPart overlay and uses a hero icon; type 2003 uses a hero
			// icon without changing the overlay; all other types use an item icon. This method
			// only ever switches the overlay on.
			bool isFragment = this.itemConf.Type == 2001L;
			if (isFragment)
			{
				this.heroPart.gameObject.SetActive(true);
				this.url = AssetUtil.GetHeroNormalIconUrl(this.itemConf.Icon);
			}
			else
			{
				bool usesHeroIcon = this.itemConf.Type == 2003L;
				if (usesHeroIcon)
				{
					this.url = AssetUtil.GetHeroNormalIconUrl(this.itemConf.Icon);
				}
				else
				{
					this.url = AssetUtil.GetItemIconUrl(this.itemConf.Icon);
				}
			}
			// The texture arrives later in OnLoad, by which time the cell may have been shown
			// again with another item.
			TextureLoader.Load(this.url, new Action<Texture2D>(this.OnLoad));
			base.gameObject.SetActive(true);
		}
	}

	private void OnLoad(Texture2D texture)
	{
		// Guards against the icon reference being gone when the load finishes.
		bool hasIcon = this.icon != null;
		if (hasIcon)
		{
			this.icon.mainTexture = texture;
		}
	}

	private void onSelectItem(GameObject go)
	{
		// Sends the config from the latest non-null Show.
		ModuleManager.Show(ModuleEnum.UI_LIANHUA_SELECT, this.itemConf, false, false, true);
	}

	public void Hide()
	{
	}

	private void OnDestroy()
	{
	}
}
