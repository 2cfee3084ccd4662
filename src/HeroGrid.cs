/*
 * Drives a hero icon grid that shows an owned hero (Info) or a hero config entry (Conf). It
 * displays the quality frame, stars, level, fight or formation mark, type marker, name, SSR tip
 * and a loaded icon texture. Awake caches child widgets, runs Clear and subscribes to
 * UPDATE_CURRENT_HERO so the shown hero refreshes when it changes; OnDestroy unsubscribes and
 * releases the icon. The display flags isShowOrder, isShowName, isShowSSR and isShowRedpoint are
 * read inside the Info and Conf setters, so they take effect only when set before the data is
 * assigned. iconID tracks the requested icon so textures are reloaded only when the action
 * resource changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroGrid : MonoBehaviour {
    /// <summary>
    /// Stars below this value are checked for a possible star-up; a hero at 5 stars skips the
    /// check.
    /// </summary>
    private const uint MAX_STAR = 5;
    private HeroInfo info;
    private HeroConf conf;
    /// <summary>
    /// Action resource id of the icon loaded or being loaded; 0 means no icon, and is set by
    /// CacheTexture2D.
    /// </summary>
    private int iconID;

    private UISprite bgSelect;

    private Transform quality;
    private List<UISprite> qualityList;

    private Transform star;
    private List<UISprite> starList;

    private UITexture iconTexture;

    /// 英雄等级
    private UILabel levelLabel;

    /// 出战
    private UISprite fightSprite;

    private UISlider bloodBar;

    /// <summary>
    /// Written by the Info and Conf setters only when the needed upgrade configs exist; otherwise
    /// it keeps its earlier value.
    /// </summary>
    public bool IsCanStarUp = false;
    /// <summary>
    /// When true, Info shows the formation order number (1 to 4) on the fight sprite instead of the
    /// Index-based fight mark.
    /// </summary>
    public bool isShowOrder = false;

    private UILabel nameLabel;
    /// <summary>
    /// Controls whether Conf may attach a RedPoint component when enough chips are owned.
    /// </summary>
    public bool isShowRedpoint = true;
    private bool isShowName = false;
    
    // 新获得的SSR 提示我
    private bool isShowSSR = false;
    private UISprite ssrTips;

    private GameObject handbookGo;

    private List<GameObject> heroTypeGoList;
    public static HeroGrid GetHeroGrid() {
        GameObject go = Main.Instance.StartLoadGrid("HeroGrid");
        go.AddComponent<HeroGrid>();
        
        return go.GetComponent<HeroGrid>();
    }
    
    public void Awake() {
        bgSelect = CommonUtil.GetComponent<UISprite>(transform, "bgSelect");

        quality = transform.Find("quality");
        qualityList = new List<UISprite>();
        // Seven quality frames indexed by quality type 0..6, with 0 as the empty placeholder.
        for (int i = 0; i < 7; ++i) {
            qualityList.Add(CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i));
        }

        star = transform.Find("star");
        starList = new List<UISprite>();
        for (int i = 1; i <= 5; ++i) {
            starList.Add(CommonUtil.GetComponent<UISprite>(transform, "star/star_" + i));
        }

        iconTexture = CommonUtil.GetComponent<UITexture>(transform, "icon");

        levelLabel = CommonUtil.GetComponent<UILabel>(transform, "level");

        fightSprite = CommonUtil.GetComponent<UISprite>(transform, "fight");
        handbookGo = transform.Find("handbook").gameObject;
        handbookGo.SetActive(false);

        Transform t = transform.Find("bloodBar");
        bloodBar = t.GetComponent<UISlider>();
        bloodBar.gameObject.SetActive(false);

        nameLabel = transform.Find("name").GetComponent<UILabel>();
        
        heroTypeGoList = new List<GameObject>();
        // Type markers type1..type3 match HeroConf.type values 1..3.
        for (int i = 1; i <= 3; i++)
        {
            var go = transform.Find("heroTypeGo/type" + i).gameObject;
            go.SetActive(false);
            heroTypeGoList.Add(go);
        }
        
        ssrTips = CommonUtil.GetComponent<UISprite>(transform, "tips");
        
        // Clear needs every cached widget above, so it runs last. iconID is still 0 here, so no
        // texture is cached or cancelled.
        Clear();
        
        // Paired with the removal in OnDestroy; without it a destroyed grid would keep receiving
        // hero updates.
        HeroManager.AddEventListener("UPDATE_CURRENT_HERO", OnCurrentHeroUpdate);
    }

    /// <summary>
    /// Refreshes only when the event hero has the same ID and HeroID as the displayed one. It
    /// copies the new data into the existing HeroInfo with Clone, then reassigns Info to itself so
    /// the setter redraws every element.
    /// </summary>
    private void OnCurrentHeroUpdate(BaseEvent obj)
    {
        HeroInfo h = obj.eventObj as HeroInfo;
        if (h != null && Info != null && h.ID == Info.ID && h.HeroID == info.HeroID)
        {
            Info.Clone(h);
            Info = Info;
        }
    }

    
    /// <summary>
    /// Setting this also sets IsShowSSR to the same value, so set IsShowSSR afterwards if the two
    /// must differ.
    /// </summary>
    public bool IsShowName {
        get {
            return isShowName;
        }
        set {
            isShowName = value;
            nameLabel.gameObject.SetActive(isShowName);
            IsShowSSR = isShowName;
        }
    }

    public bool IsShowSSR
    {
        set
        {
            isShowSSR = value;
            if (ssrTips != null)
            {
                ssrTips.gameObject.SetActive(isShowSSR);
            }
        }
        get { return isShowSSR; }
    }
    
    /// <summary>
    /// Setting true needs info to be non-null. It shows BloodCurrentOf / BloodOf on the bar and
    /// greys the grid when current blood is 0, for example 0 of 100. Setting false only stores the
    /// flag and leaves the bar as it was.
    /// </summary>
    public bool BloodVisible
    {
        set
        {
            bloodVisible = value;
            if (bloodVisible)
            {
                bloodBar.gameObject.SetActive(true);
                bloodBar.value = (float)info.BloodCurrentOf / (float)info.BloodOf;
                if (info.BloodCurrentOf == 0)
                    NguiUtil.SetGrey(gameObject, true);
                else
                    NguiUtil.SetGrey(gameObject, false);
            }
        }
        get
        {
            return bloodVisible;
        }
    }

    private bool bloodVisible = false;
    /// <summary>
    /// Overwrites every child UIWidget colour with mid-grey (0.6) or white.
    /// </summary>
    public bool Grey {
        set {
            if (value) {
                foreach (UIWidget widget in CommonUtil.GetComponentsInChildren<UIWidget>(transform)) {
                    widget.color = new Color(0.6f, 0.6f, 0.6f);
                }
            } else {
                foreach (UIWidget widget in CommonUtil.GetComponentsInChildren<UIWidget>(transform)) {
                    widget.color = Color.white;
                }
            }
            
        }
    }

    public bool Select {
        set {
            if (bgSelect != null) {
                bgSelect.gameObject.SetActive(value);
            }
        }
    }
    
    /// <summary>
    /// The false branch reads info.Index, so Info must be set before clearing the handbook mark.
    /// </summary>
    public bool IsHandBookMark {
        set {
            handbookGo.SetActive(value);
            if (value) {
                fightSprite.gameObject.SetActive(false);
            } else {
                fightSprite.gameObject.SetActive(info.Index > 0); 
            }
        }
    }

    /// <summary>
    /// A null value clears everything, including the icon. Otherwise Clear(false) keeps the current
    /// icon so the same hero does not reload it, but it also nulls info, which is why info is
    /// assigned again afterwards.
    /// </summary>
    public HeroInfo Info {
        get {
            return info;
        }
        set {
            info = value;
            if (value == null) {
                Clear();
            } else {
                Clear(false);
                
                info = value;

                // For a HeroID without a config the grid stays cleared, with info set and conf
                // null.
                if (!ConfigManager.Instance.heroConfMap.ContainsKey(info.HeroID)) {
                    return;
                }
               
                conf = ConfigManager.Instance.heroConfMap[info.HeroID];
                
                UpdateHeroType(conf);
                
                // 品质
                quality.gameObject.SetActive(true);
                // Exactly one of the seven quality sprites ends up active, the one matching the
                // hero's quality type.
                for (int i = 0; i < 7; ++i) {
                    qualityList[i].gameObject.SetActive(HeroQuality.GetQualityType(this.info.Quality) == i);
                }

                // 星级
                star.gameObject.SetActive(true);
                for (int i = 1; i <= 5; ++i) {
                    starList[i - 1].gameObject.SetActive(info.Star >= i);
                }

                // 英雄等级
                if (info.Level > 0) {
                    levelLabel.gameObject.SetActive(true);
                    levelLabel.text = info.Level.ToString();
                } else {
                    levelLabel.gameObject.SetActive(false);
                }

                // With isShowOrder set, only PosOrder 1 to 4 shows a mark. Otherwise the fight
                // mark appears for any Index above 0.
                if (isShowOrder) {
                    if (info.PosOrder > 0) {
                        showFightOrder(info.PosOrder);
                    }
                }else {
                    
                    fightSprite.gameObject.SetActive(info.Index > 0);
                }

                // 头像图标
                if (conf.actionResId != iconID) {
                    // Before switching icons, the old texture goes to the loader cache or its
                    // pending load is cancelled. OnLoad fills in the new texture when it arrives.
                    CacheTexture2D();

                    iconID = conf.actionResId;
                    TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(iconID), OnLoad);
                }
                // The local conf here holds upgrade data and shadows the hero config field, which
                // is reached as this.conf. The chips needed are the next star's itemCnt minus the
                // current star's: 20 at star 2 and 50 at star 3 means 30 chips make IsCanStarUp
                // true.
                if (info.Star < MAX_STAR)
                {
                    HeroShengxingConf conf = HeroShengxingXML.GetShengxingConf(info.Star + 1);
                    HeroShengxingConf baseConf = HeroShengxingXML.GetShengxingConf(info.Star);
                    if (conf != null && baseConf != null)
                    {
                        IsCanStarUp = ItemManager.GetItemCnt(this.conf.chipId) >= conf.itemCnt - baseConf.itemCnt;
                    }
                }
                // The name is coloured by the config's showQuality, and only when isShowName was
                // set before Info.
                if (isShowName) {
                    nameLabel.text = QualityColor.GetColorText(info.Name, this.conf.showQuality);
                }
                if (isShowSSR&& ssrTips != null)
                {
                    ssrTips.gameObject.SetActive(true);
                    ssrTips.spriteName = QualityColor.GetSSRTip(conf.showQuality);
                }
            }
            
        }
    }

    public HeroConf Conf {
        get {
            return conf;
        }
        set {
            // Clear(false) leaves info null, so a config-driven grid has no HeroInfo, and the
            // current icon is kept if the resource id matches.
            Clear(false);

            conf = value;
            // 品质
            quality.gameObject.SetActive(true);
            for (int i = 0; i < 7; ++i) {
                qualityList[i].gameObject.SetActive(HeroQuality.GetQualityType(this.conf.baseQuality) == i);
            }

            // 星级
            star.gameObject.SetActive(true);
            for (int i = 1; i <= 5; ++i) {
                starList[i - 1].gameObject.SetActive(conf.baseStar >= i);
            }

            bool enough = false;
            // Unlike Info, this compares owned chips with the full itemCnt of the base star level:
            // 60 chips against 50 sets enough and IsCanStarUp to true.
            HeroShengxingConf sheConf = HeroShengxingXML.GetShengxingConf(conf.baseStar);
            if (sheConf != null)
            {
                enough = ItemManager.GetItemCnt(this.conf.chipId) >= sheConf.itemCnt;
                IsCanStarUp = enough;
            }

            // At most one RedPoint is attached. It is added when enough chips are owned and
            // isShowRedpoint is true, and destroyed in every other case.
            RedPoint red = this.gameObject.GetComponent<RedPoint>();
            if(enough &&isShowRedpoint){

                if (red == null)
                {
                    this.gameObject.AddComponent<RedPoint>();
                }
            }else {
                if (red != null)
                {
                    GameObject.Destroy(red);
                }
            }

            // 头像图标
            if (conf.actionResId != iconID) {
                CacheTexture2D();

                iconID = conf.actionResId;
                TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(iconID), OnLoad);
            }
            
            UpdateHeroType(conf);


            if (isShowName) {
                nameLabel.text = QualityColor.GetColorText(this.conf.name, this.conf.showQuality);
            }
            
            if (isShowSSR&& ssrTips != null)
            {
                ssrTips.gameObject.SetActive(true);
                ssrTips.spriteName = QualityColor.GetSSRTip(conf.showQuality);
            }
        }
    }

    /// <summary>
    /// Moves the visible name label and SSR tip to the given local y, keeping their x and z.
    /// </summary>
    public void ManualLayoutNameAndSSR(float y)
    {
        if (isShowName)
        {
            nameLabel.transform.localPosition = new Vector3(nameLabel.transform.localPosition.x, y, nameLabel.transform.localPosition.z);
        }
        if (isShowSSR && ssrTips != null)
        {
            ssrTips.transform.localPosition = new Vector3(ssrTips.transform.localPosition.x, y, ssrTips.transform.localPosition.z);
        }
    }

    /// <summary>
    /// With isGet false the name is coloured as quality 0, otherwise by the config's showQuality.
    /// The info name is preferred when present, and conf is read in every branch.
    /// </summary>
    public void SetNameColor(bool isGet)
    {
        if (IsShowName)
        {
            if(!isGet)
            {
                if (info != null)
                {
                    nameLabel.text = QualityColor.GetColorText(info.Name, 0);    
                }else {
                    nameLabel.text = QualityColor.GetColorText(conf.name, 0);    
                }
            }else {
                if (info != null)
                {
                    nameLabel.text = QualityColor.GetColorText(info.Name, conf.showQuality);    
                }else {
                    nameLabel.text = QualityColor.GetColorText(conf.name, conf.showQuality);    
                }
                
            }
        }
    }
     
    /// <summary>
    /// 清理缓存的图标
    /// </summary>
    private void CacheTexture2D() {
        // A loaded texture is handed to TextureLoader.CacheTexture2D with 15 and removed from the
        // widget. An unfinished load is cancelled for this OnLoad callback. Both paths reset
        // iconID to 0, so the next setter always reloads.
        if (iconID > 0) {
            // 缓存texture
            string url = AssetUtil.GetHeroNormalIconUrl(iconID);
            if (iconTexture.mainTexture != null) {
                TextureLoader.CacheTexture2D(url, (Texture2D)iconTexture.mainTexture, 15);
                iconTexture.mainTexture = null;
                iconID = 0;
            } else {
                TextureLoader.CancelLoad(url, OnLoad);
                iconID = 0;
            }
        }
    }

    /// <summary>
    /// Releases the icon texture and unsubscribes, matching the setup done in Awake.
    /// </summary>
    public void OnDestroy() {
        CacheTexture2D();
        HeroManager.RemoveEventListener("UPDATE_CURRENT_HERO", OnCurrentHeroUpdate);
    }

    /// <summary>
    /// resetIcon false keeps the texture and iconID so a setter can skip reloading an unchanged
    /// icon. IsCanStarUp, RedPoint, the handbook mark and the blood bar are not reset here.
    /// </summary>
    public void Clear(bool resetIcon = true) {
        info = null;
        conf = null;

        Select = false;

        foreach (UISprite sprite in qualityList) {
            sprite.gameObject.SetActive(false);
        }
        qualityList[0].gameObject.SetActive(true);

        foreach (UISprite sprite in starList) {
            sprite.gameObject.SetActive(false);
        }

        foreach (GameObject go in heroTypeGoList)
        {
            go.SetActive(false);
        }
        
        levelLabel.text = nameLabel.text = string.Empty;
        fightSprite.gameObject.SetActive(false);

        if (resetIcon) {
            CacheTexture2D();
        }

        Transform xue = transform.Find("xue(Clone)");
        if (xue != null) {
            //destroy 容易render越界，出问题
            DestroyImmediate(xue.gameObject);
        }
        if (ssrTips != null)
        {
            ssrTips.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Guards against the texture widget being gone when a load finishes.
    /// </summary>
    private void OnLoad(Texture2D texture) {
        if (iconTexture != null) {
            iconTexture.mainTexture = texture;
        }
    }

    /// <summary>
    /// Shows the marker whose number equals heroConf.type; a type outside 1..3 leaves all three
    /// hidden.
    /// </summary>
    private void UpdateHeroType(HeroConf heroConf)
    {
        for (int i = 1; i <= 3; i++)
        {
            heroTypeGoList[i-1].SetActive(heroConf.type == i);
        }

    }

    /// <summary>
    /// 显示布阵中的序号
    /// </summary>
    private void showFightOrder(int order) {
        // Loads the BuZhen atlas on each call and assigns it to the fight sprite, which then shows
        // sprite d1 to d4 for the order.
        UIAtlas atlas = UnityEngine.Resources.Load("FixedModule/Atlas/BuZhen/BuZhen", typeof(UIAtlas)) as UIAtlas;
        this.fightSprite.atlas = atlas;
        // Orders outside 1..4 change nothing, so the fight sprite stays hidden as Clear left it.
        switch (order) {
            case 1:
                fightSprite.spriteName = "d1";
                fightSprite.gameObject.SetActive(true);
                break;
            case 2:
                fightSprite.spriteName = "d2";
                fightSprite.gameObject.SetActive(true);
                break;
            case 3:
                fightSprite.spriteName = "d3";
                fightSprite.gameObject.SetActive(true);
                break;
            case 4:
                fightSprite.spriteName = "d4";
                fightSprite.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
}
