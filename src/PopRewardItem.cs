/*
 * Reward cell that shows an item icon with its count and an item tip while pressed. Awake caches
 * the child widgets, and init, which must run after it, picks a hero or item icon URL by config
 * type. It then loads the texture either into the plain icon or into a framed quality view,
 * depending on an id threshold.
 */
using UnityEngine;

public class PopRewardItem : MonoBehaviour
{
	private UILabel label;
	private UITexture sprite;
	private int itemID;
    private UITexture quality;
    private UISprite qualityBg;
    private UISprite heroPart;

	void Awake ()
    {
        label = transform.Find("num").gameObject.GetComponent<UILabel>();
        sprite = transform.Find("icon").gameObject.GetComponent<UITexture>();
        quality = transform.Find("GameObject/bg/Texture").gameObject.GetComponent<UITexture>();
        qualityBg = transform.Find("GameObject/bg").gameObject.GetComponent<UISprite>();
        heroPart=transform.Find("GameObject/bg/heroPart").gameObject.GetComponent<UISprite>();
	}

	public void  init(string lab ,int _itemID)
	{
		// The count is shown as "X " followed by lab, for example "X 5".
		label.text = "X "+lab;
		itemID = _itemID;
        ItemConf conf = ItemManager.GetItemConf(_itemID);
        string url = string.Empty;
        // Hero parts and hero items both use the hero icon URL; only hero parts turn on the
        // heroPart marker.
        if (conf.Type == ItemType.HERO_PART)
        {
            heroPart.gameObject.SetActive(true);
            url = AssetUtil.GetHeroNormalIconUrl(conf.Icon);
                
        }
        else if (conf.Type == ItemType.HERO_ITEM)
        {
           
            url = AssetUtil.GetHeroNormalIconUrl(conf.Icon);
        }
        else
        {
			url = AssetUtil.GetItemIconUrl(conf.Icon);
		}
        
        GameObject ob = transform.Find("GameObject").gameObject;
        // Ids below 110000 hide the frame and load into the plain icon. Other ids show the frame,
        // clear the plain icon and load into the framed texture, with a background picked from the
        // item's quality.
        if (itemID < 110000)
        {
            ob.SetActive(false);
            TextureLoader.Load(url, OnLoad);
        }
        else
        {
            ob.SetActive(true);
            ob.transform.localScale=Vector3.one;
            sprite.mainTexture = null;
            TextureLoader.Load(url, OnLoadquality);
            qualityBg.spriteName=QualifyingShopGridPanel.bgColor(SingletonInstance<ConfigManager>.Instance.getItemByID(itemID).Quality);

        }
		UIEventListener.Get(this.gameObject).onPress=onPressItem;
	}

	private void OnLoad(Texture2D texture)
	{
		// Textures load asynchronously, so the target widget is checked before it is assigned.
		if(sprite != null)
		{
			sprite.mainTexture = texture;
		}
	}
    private void OnLoadquality(Texture2D texture)
    {
        if (quality != null)
        {
            quality.mainTexture = texture;
        }
    }

	private void  onPressItem(GameObject go, bool state)
	{
		// Pressing shows the tip centred on this cell, and releasing hides it.
		if (state)
		{
			ModuleManager.Show(ModuleEnum.UI_TASK_ITEM_TIPS, new TaskTipsAlignData(itemID, go, AlignTypeEnum.ALIGN_TO_CENTER, null));
		}
		else
		{
			ModuleManager.Hide(ModuleEnum.UI_TASK_ITEM_TIPS);
		}
	}
}
