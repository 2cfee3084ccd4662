/*
 * Displays one item as a cell with a quality frame, a count, an optional name and an icon texture
 * loaded asynchronously through TextureLoader. Setting Info or ItemID runs SetInfo, which looks up
 * the item's configuration and shows the matching quality frame. SetInfo reloads the icon only
 * when the configured icon differs from the one already held. Before a new icon is requested, and
 * on Clear and OnDestroy, CacheTexture2D hands the current texture back to TextureLoader or
 * cancels its pending load, so iconID and url track the texture in use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具图标控制类
/// </summary>
public class ItemGrid : MonoBehaviour{
	private UISprite bg;
	private GameObject bgSelect;
	private GameObject heroPart;
	private GameObject newGo;
	/// <summary>
	/// 道具图片
	/// </summary>
	UITexture icon;
	/// <summary>
	/// 道具数量
	/// </summary>
	UILabel countLabel;
	/// <summary>
	/// 颜色
	/// </summary>
	List<UISprite> qualitySprite;
	/// <summary>
	/// 封装的道具数据
	/// </summary>
	ItemInfo info;
	/// <summary>
	/// 实际上就是ItemConf配置文件里配的Icon的值
	/// </summary>
	int iconID;
	/// <summary>
	/// 道具图片路径
	/// </summary>
	string url;
	/// <summary>
	/// 道具的配置类
	/// </summary>
	ItemConf itemConf;
	/// <summary>
	/// 道具名label
	/// </summary>
	UILabel nameLabel;
	/// <summary>
	/// 是否现实道具名label
	/// </summary>
	bool isShowName;
	/// <summary>
	/// true显示道具名label，false隐藏
	/// </summary>
	public bool IsShowName{
		// Fills the label only when a configuration is already set; otherwise SetInfo fills it
		// later from isShowName. Unlike SetInfo, this setter also sets the outline style.
		set{
			isShowName = value;
			if(isShowName){
				if(itemConf != null){
					nameLabel.text = QualityColor.GetColorText(itemConf.Name,itemConf.Quality);
					nameLabel.effectColor = QualityColor.GetOutlineColor(itemConf.Quality);
					nameLabel.effectStyle = UILabel.Effect.Outline;
					nameLabel.gameObject.SetActive(true);
				}
			}else{
				nameLabel.gameObject.SetActive(false);
			}
		}
	}
    /// <summary>
    /// 道具的配置类
    /// </summary>
    public ItemConf ItemConf
    {
        get { return itemConf; }
    }

	/// <summary>
	/// Takes the ItemGrid component from the object returned by Main's grid loader.
	/// </summary>
	public static ItemGrid GetItemGrid(){
		GameObject itemGridObj = Main.Instance.StartLoadGrid ("ItemGrid");
		return itemGridObj.GetComponent<ItemGrid> ();
	}
	/// <summary>
	/// 获取icon等子节点
	/// </summary>
	public void Awake(){
		bgSelect = transform.Find ("bgSelect").gameObject;
		bg = CommonUtil.GetComponent<UISprite> (transform, "bg");
		icon = CommonUtil.GetComponent<UITexture> (transform, "icon");
		countLabel = CommonUtil.GetComponent<UILabel> (transform, "count");
		nameLabel = CommonUtil.GetComponent<UILabel> (transform, "name");
		heroPart = transform.Find ("heroPart").gameObject;
		heroPart.SetActive (false);
		
		// The new marker is optional in the prefab; IsShowNew does nothing without it.
		Transform ownedTransform = transform.Find ("new");
		if (ownedTransform != null) {
			newGo = ownedTransform.gameObject;
			newGo.transform.localPosition = new Vector3(30, -20, 0);
			newGo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			newGo.SetActive (false);
		}
		
		qualitySprite = new List<UISprite>();
		// Collects quality_0 to quality_6 and hides them all; Clear then resets the rest of the
		// cell.
		for (int i = 0; i < 7; i++) {

			UISprite sprite = CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i);
			sprite.gameObject.SetActive(false);
			qualitySprite.Add(sprite);

		}
		Clear();
	}

	public bool IsShowNew {
		set {
			if (newGo != null) {
				newGo.SetActive(value);
			}
		}
	}

	/// <summary>
	/// 道具数量label显示
	/// </summary>
	public string Label {
		get{
			return countLabel.text;
		}set{
			countLabel.text = value;
		}
	}

	/// <summary>
	/// 设置道具数量label是否可见
	/// </summary>
	public void SetCountLableActive(bool value)
	{
		countLabel.gameObject.SetActive (value);
	}
	/// <summary>
	/// 闪亮边框是否显示
	/// </summary>
	public bool Select{
		set{
			bgSelect.SetActive (value);
		}
	}
	/// <summary>
	/// 调整边框大小
	/// </summary>
	public float SetBgSelectScale{
		set{
			// Multiplies the current scale, so values compound: setting 2 twice leaves the frame
			// four times its size.
			bgSelect.transform.localScale *= value;
		}
	}
	/// <summary>
	/// 封装成info
	/// 执行SetInfo()方法
	/// </summary>
	public int ItemID {
		get {
			return info.ID;
		}
		set {
			// Replaces info with a fresh ItemInfo holding only the ID, then redraws.
			info = new ItemInfo(null);
			info.ID = value;
			SetInfo();
		}
	}

	/// <summary>
	/// 不显示图片上的品质边框
	/// </summary>
	public void doNotShowBG() {
		foreach (UISprite sprite in qualitySprite) {
			sprite.gameObject.SetActive(false);
		}
	}

	public ItemInfo Info {
		get {
			return info;
		}

		set {
			info = value;
			// A null value empties the cell instead of drawing it.
			if(info == null){
				Clear();
			}else{
				SetInfo();
			}
		}
	}

	/// <summary>
	/// 具体设置道具的图片，名字，数量
	/// </summary>
	private void SetInfo() {
		heroPart.SetActive (false);
		// A count of 5 shows x5; a count of zero or below shows nothing.
		if (info.Count > 0) {
			countLabel.text = "x" + info.Count;
		}
		else {
			countLabel.text = string.Empty;
		}
		itemConf = ItemManager.GetItemConf(info.ID);

		// All quality frames are hidden first so only the current quality's frame stays on.
		foreach (UISprite sprite in qualitySprite) {
			sprite.gameObject.SetActive(false);
		}

		if (itemConf != null) {
			// Skips the reload when the icon is unchanged. CacheTexture2D must run before iconID
			// is replaced, because it releases by the old url and resets iconID to 0.
			if (itemConf.Icon != iconID) {
				CacheTexture2D();
				iconID = itemConf.Icon;
				int iconDisplayID = 0;

				//2001号和2002号图标按玩家性别显示
				if (iconID == 2001 || iconID == 2002) {
					// The gendered display ID is used only for type 2001 items; other types load
					// by iconID.
					iconDisplayID = Global.ActorInfo.Sex <= 1 ? 2001 : 2002;
				}
				else {
					iconDisplayID = iconID;
				}

				if (itemConf.Type == 2001) {
					heroPart.SetActive(true);
					url = AssetUtil.GetHeroNormalIconUrl(iconDisplayID);
				}
				//itemConf.type == 2003 使用英雄头像图标
				else if(itemConf.Type == 2003){
					url = AssetUtil.GetHeroNormalIconUrl(iconID);
				}
				else {
					url = AssetUtil.GetItemIconUrl(iconID);
				}
				TextureLoader.Load(url, OnLoad);
			}
			
			// The frame is found by name rather than taken from qualitySprite, so Quality must
			// name one of the quality children.
			CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + itemConf.Quality).gameObject.SetActive(true);
			if(nameLabel != null){
				if(isShowName){
					nameLabel.text = QualityColor.GetColorText(itemConf.Name,itemConf.Quality);
					nameLabel.effectColor = QualityColor.GetOutlineColor(itemConf.Quality);
					nameLabel.gameObject.SetActive(true);
				}else{
					nameLabel.gameObject.SetActive(false);
				}
			}
		}
		else {
			// With no configuration, a three-second message names the missing ID, and the icon and
			// name are left as they were.
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("道具ID=") + info.ID + LanguageXml.GetLanguage("不存在！"), 3f);
		}

	}
	/// <summary>
	/// 释放内存
	/// </summary>
	private void CacheTexture2D() {
		// Does nothing when no icon has been requested. A loaded texture is passed to
		// TextureLoader's cache with 15 and detached, and a texture still loading has its pending
		// OnLoad callback cancelled.
		if (iconID > 0 && icon != null) {
			if (icon.mainTexture != null) {
				TextureLoader.CacheTexture2D(url, (Texture2D) icon.mainTexture, 15);
				icon.mainTexture = null;
			}
			else {
				TextureLoader.CancelLoad(url, OnLoad);
			}
			iconID = 0;
		}
	}

	/// <summary>
	/// 当生命周期终止前，释放内存
	/// </summary>
	public void OnDestroy() {
		CacheTexture2D();
	}
	
	/// <summary>
	/// Releases the icon and resets info, selection, count and frames; the name label is left as it
	/// was.
	/// </summary>
	public void Clear() {
		CacheTexture2D();
		info = null;
		Select = false;
		if (countLabel != null) {
			countLabel.text = string.Empty;
		}
		if (qualitySprite != null) {
			foreach (UISprite sprite in qualitySprite) {
				sprite.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// 道具図标赋值
	/// </summary>
    private void OnLoad(Texture2D texture)
    {
        if (icon != null)
        {
            // Scale is reset to 1 before shrinking to 0.9, so repeated loads do not compound.
            icon.mainTexture = texture;
            icon.transform.localScale = new Vector3(1f,1f,1f);
            icon.transform.localScale *= 0.9f;
        }
    }
    
}
