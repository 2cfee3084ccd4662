/*
 * Drives a hero card prefab. Awake finds the quality, star, level, icon and other children and
 * resets them, and the Info or Conf setter fills the card from a hero's live data or from its
 * config entry. Both setters clear the card first but keep the icon, reloading it only when the
 * icon id changes. Before the new load starts, the old texture is handed to TextureLoader's cache,
 * or its pending load is cancelled.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCGrid : MonoBehaviour
{
	// 显示相关---------------------------------
	
	// npc 信息
	HeroInfo info;
	// npc配置信息
	HeroConf conf;
	
	// 当前图标id
	int iconID;
	UISprite bgSelect;
	Transform quality;
	List<UISprite> qualityList;
	
	Transform star;
	List<UISprite> starList;
	
	UITexture iconTexture;
	UILabel levelLabel;
	UISprite fightSprite;
	GameObject handbookGo; // 战神图鉴
	UISlider bloodBar; // 血条
	// 名字
	UILabel nameLabel;
	UISprite ssrTips;
	
	// 获取一个heroGrid
	public static NPCGrid GetHeroGrid()
	{
		// AddComponent runs Awake at once on an active object, so the returned grid is already
		// wired and cleared.
		GameObject heroGridGo = Main.Instance.StartLoadGrid("HeroGrid");
		heroGridGo.AddComponent<NPCGrid>();
		return heroGridGo.GetComponent<NPCGrid>();
	}
	
	public void Awake()
	{
		bgSelect = CommonUtil.GetComponent<UISprite>(transform, "bgSelect"); // 选中背景
		
		// 品阶
		quality = transform.Find("quality");
		qualityList = new List<UISprite>();
		// Seven quality sprites quality_0..quality_6 are indexed by quality value, and five stars
		// star_1..star_5 are stored at index star-1; the three hero type markers are hidden.
		for(int i = 0; i < 7; i++)
		{
			qualityList.Add(CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i)); // 资源
		}
		// 星级
		star = transform.Find("star");
		starList = new List<UISprite>();
		
		for(int i = 1; i <= 5; i++)
		{
			starList.Add(CommonUtil.GetComponent<UISprite>(transform, "star/star_" + i)); // 资源
			if(i <= 3)
			{
				// 类型
				transform.Find("heroTypeGo/type" + i).gameObject.SetActive(false);
			}
		}
		
		iconTexture = CommonUtil.GetComponent<UITexture>(transform, "icon");
		levelLabel = CommonUtil.GetComponent<UILabel>(transform, "level"); // 资源
		fightSprite = CommonUtil.GetComponent<UISprite>(transform, "fight");
		handbookGo = transform.Find("handbook").gameObject;
		handbookGo.SetActive(false);
		// 血条
		bloodBar = transform.Find("bloodBar").GetComponent<UISlider>(); // 资源
		bloodBar.gameObject.SetActive(false);
		nameLabel = transform.Find("name").GetComponent<UILabel>();
		// 小飘带
		ssrTips = CommonUtil.GetComponent<UISprite>(transform, "tips");
		
		// 清理
		Clear(true);
	}
	
	// 变灰 如果阵型中没有这位英雄,就变灰
	public bool Grey
	{
		set
		{
			if(value == true)
			{
				// Every widget under the card is tinted 0.6 grey, or set back to white.
				foreach(UIWidget widget in CommonUtil.GetComponentsInChildren<UIWidget>(transform, null))
				{
					widget.color = new Color(0.6f,0.6f,0.6f);
				}
			}
			else
			{
				foreach(UIWidget widget in CommonUtil.GetComponentsInChildren<UIWidget>(transform, null))
				{
					widget.color = Color.white;
				}
			}
		}
	}
	public bool Select
	{
		set
		{
			bgSelect.gameObject.SetActive(value);
		}
	}
	// 当设置info数据的时候，会触发更新
	public HeroInfo Info
	{
		get
		{
			return info;
		}
		set
		{
			// 当将NPCInfo设置为null的时候，可以清理数据
			if(value == null)
			{
				// A null value also releases the icon; a new hero keeps it, so an unchanged icon
				// id does not reload.
				Clear(true);
			}
			else
			{
				Clear(false);	
				
				// 设置图片信息
				info = value;
				int tmpIconID = ConfigManager.Instance.npcMap[info.HeroID].actionId;
				
				quality.gameObject.SetActive(true);
				star.gameObject.SetActive(true);
				levelLabel.gameObject.SetActive(true);
				
				nameLabel.text = info.Name;
				
				for(int i = 0; i < 7; i++)
				{
					qualityList[i].gameObject.SetActive(info.Quality == i);
				}
				
				// Stars fill from the first, so Star 3 lights star_1 to star_3, while quality
				// shows only the sprite matching its value.
				for(int i = 1; i <= 5; i++)
				{
					starList[i-1].gameObject.SetActive(info.Star >= i);
				}
				
				if(levelLabel.text != info.Level.ToString())
				{
					levelLabel.text = info.Level.ToString();
				}
				
				fightSprite.gameObject.SetActive(info.Index > 0);
				// 不止一次加载，需要删除之前加载的图片
				if(tmpIconID != iconID)
				{
					// 先清理上一次的图片
					CacheTexture2D();
					
					iconID = tmpIconID;
					TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(iconID), OnLoad);
				}
			}
		}
	}
	
	// 当info被设置为空的时候，吧icon完成缓存
	void CacheTexture2D()
	{
		// Hands the current texture to TextureLoader's cache with 15f, or cancels the pending load
		// when no texture has arrived yet, then resets iconID to 0. Does nothing for id 0.
		if(iconID > 0 && this.iconTexture != null)
		{
			string key = AssetUtil.GetHeroNormalIconUrl(iconID);
			if(iconTexture.mainTexture != null)
			{
				TextureLoader.CacheTexture2D(key ,(Texture2D)this.iconTexture.mainTexture, 15f);
				iconTexture.mainTexture = null;
				iconID = 0;
			}
			else
			{
				TextureLoader.CancelLoad(key, OnLoad);
				iconID = 0;
			}
		}
	}

	public HeroConf Conf
	{
		get
		{
			return conf;
		}
		set
		{	
			// npc配置表
			Clear(false);
			conf = value;
			
			// Config mode uses the base quality and star, and leaves level and name hidden or
			// empty as Clear left them.
			int tmpIconID = conf.actionResId;
			quality.gameObject.SetActive(true);
			star.gameObject.SetActive(true);
			
			for(int i = 0; i < 7; i++)
			{
				qualityList[i].gameObject.SetActive(conf.baseQuality == i);
			}
			
			for(int i = 1; i <= 5; i++)
			{
				starList[i-1].gameObject.SetActive(conf.baseStar >= i);
			}
			
			// 不止一次加载，需要删除之前加载的图片
			if(tmpIconID != iconID)
			{
				// 先清理上一次的图片
				CacheTexture2D();
				
				iconID = tmpIconID;
				TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(iconID), OnLoad);
			}
		}
	}
	
	public void OnDestroy()
	{
		// Same release as CacheTexture2D, so a destroyed card leaves no texture outside the cache
		// and no pending OnLoad.
		if(iconID > 0)
		{
			string key = AssetUtil.GetHeroNormalIconUrl(iconID);
			if(iconTexture.mainTexture != null)
			{
				TextureLoader.CacheTexture2D(key ,(Texture2D)this.iconTexture.mainTexture, 15f);
			}
			else
			{
				TextureLoader.CancelLoad(key, OnLoad);
			}
		}
	}	
	
	// 清理对象的数据
	public void Clear(bool resetIcon = true)
	{
		info = null;
		conf = null;
		
		this.Select = false;
		bgSelect.gameObject.SetActive(false);
		
		foreach(UISprite qualitySprite in this.qualityList)
		{
			qualitySprite.gameObject.SetActive(false);
		}
		// With nothing set, quality_0 stays visible as the default.
		qualityList[0].gameObject.SetActive(true);
		
		foreach(UISprite starSprite in this.starList)
		{
			starSprite.gameObject.SetActive(false);
		}
		
		levelLabel.gameObject.SetActive(false);
		fightSprite.gameObject.SetActive(false);
		nameLabel.text 	= string.Empty;
		
		if(resetIcon == true)
		{
			CacheTexture2D();
		}
		
		if(this.ssrTips != null)
		{
			this.ssrTips.gameObject.SetActive(false);	
		}
	}
	
	// 当图片加载成功的时候，更新
	void OnLoad(Texture2D texture)
	{
		if(iconTexture != null)
		{
			iconTexture.mainTexture = texture;
		}
	}
}
