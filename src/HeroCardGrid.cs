/*
 * Builds and fills one hero card widget. It shows either an owned hero (Info) or a hero config
 * entry (Conf) with its name, quality frame, stars, a progress bar and an animated avatar.
 * GetHeroCard loads the card object and attaches the component, and Awake caches the child widgets
 * by path. Setting Info or Conf nulls the other field, so one source at a time drives the card.
 * Clear hides everything again. resID remembers which avatar resource is shown, so the avatar is
 * rebuilt only when the resource id changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroCardGrid : MonoBehaviour {
    private HeroInfo info;
    private HeroConf conf;
    /// <summary>
    /// Action resource id of the avatar currently requested; 0 after Clear, which forces the next
    /// Info or Conf to load an avatar.
    /// </summary>
    private int resID;
    private Avatar avatar;

    private UISprite selectSprite;
    private UISprite nameSprite;
    private UILabel nameLabel;
    private UISprite enoughSprite;
    private UISprite fightSprite;

    private List<UISprite> qualitySprite;

    private GameObject star;
    private List<UISprite> starList;

    private UISlider slider;
    private UILabel sliderLabel;

    /// <summary>
    /// Unity runs Awake inside AddComponent when the loaded object is active, so the returned card
    /// already has its widgets cached.
    /// </summary>
    public static HeroCardGrid GetHeroCard() {
        GameObject go = Main.Instance.StartLoadGrid("HeroCardGrid");
        go.AddComponent<HeroCardGrid>();
        return go.GetComponent<HeroCardGrid>();
    }

    public void Awake() {
        selectSprite = CommonUtil.GetComponent<UISprite>(transform, "bgSelect");
        nameSprite = CommonUtil.GetComponent<UISprite>(transform, "nameSprite");
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        enoughSprite = CommonUtil.GetComponent<UISprite>(transform, "enoughSprite");
        fightSprite = CommonUtil.GetComponent<UISprite>(transform, "fightSprite");

        // Seven quality sprites indexed by quality type 0..6; sprite 0 is the placeholder that
        // Clear leaves visible.
        qualitySprite = new List<UISprite>();
        for (int i = 0; i < 7; ++i) {
            UISprite sprite = CommonUtil.GetComponent<UISprite>(transform, "quality/quality_" + i);
            qualitySprite.Add(sprite);
        }

        star = transform.Find("star").gameObject;
        starList = new List<UISprite>();
        // Star sprites 1..5 are stored at list indices 0..4.
        for (int i = 1; i <= 5; ++i) {
            starList.Add(CommonUtil.GetComponent<UISprite>(transform, "star/starSprite_" + i));
        }

        slider = CommonUtil.GetComponent<UISlider>(transform, "slider");
        sliderLabel = CommonUtil.GetComponent<UILabel>(transform, "slider/sliderLabel");

        IsSelect = false;
    }

    public bool IsSelect {
        set {
            selectSprite.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Overwrites the colour of every UIWidget under the card: mid-grey (0.6) when true, white when
    /// false, so any other tint is replaced.
    /// </summary>
    public bool IsGray {
        set {
            if (value) {
                foreach (UIWidget widget in GetComponentsInChildren<UIWidget>()) {
                    widget.color = new Color(0.6f, 0.6f, 0.6f);
                }
            } else {
                foreach (UIWidget widget in GetComponentsInChildren<UIWidget>()) {
                    widget.color = Color.white;
                }
            }
        }
    }

    public bool SliderVisible {
        set {
            slider.gameObject.SetActive(value);
        }
    }

    public HeroInfo Info {
        get {
            return info;
        }
        set {
            // Dropping conf first keeps Conf returning null while an owned hero is displayed.
            conf = null;
            info = value;
            int id = ConfigManager.Instance.heroConfMap[info.HeroID].actionResId;
            
            // Re-enables the elements Clear hides, before the lines below set each one's real
            // state.
            nameSprite.gameObject.SetActive(true);
            nameLabel.gameObject.SetActive(true);
            enoughSprite.gameObject.SetActive(true);
            fightSprite.gameObject.SetActive(true);
            star.SetActive(true);
            slider.gameObject.SetActive(true);

            nameLabel.text = "Lv." + info.Level + " " + info.GetQualityName();
            nameLabel.effectColor = QualityColor.GetOutlineColor(HeroQuality.GetQualityType(info.Quality));

            // 进化材料是否足够
            enoughSprite.gameObject.SetActive(false);

            // 不是主英雄显示出战
            fightSprite.gameObject.SetActive(info.Index != 0);

            // 品质
            qualitySprite[0].gameObject.SetActive(false);
            // The quality type from HeroQuality must be in 0..6 to index the list, and this sprite
            // replaces the placeholder at 0.
            qualitySprite[HeroQuality.GetQualityType(info.Quality)].gameObject.SetActive(true);

            // 星级
            for (int i = 1; i <= 5; ++i) {
                // Shows stars up to info.Star: with Star 3, sprites 1 to 3 are active and 4 and 5
                // are hidden.
                UISprite sprite = starList[i - 1];
                if (i <= info.Star) {
                    sprite.gameObject.SetActive(true);
                } else {
                    sprite.gameObject.SetActive(false);
                }
            }

            // 进化材料进度条
            slider.value = Mathf.Min(1, (float)info.ExpCurrent / (float)info.Exp);
            // The slider value above is clamped to 1 but the label shows the raw numbers, so
            // ExpCurrent 30 with Exp 20 gives a full bar labelled 30/20.
            sliderLabel.text = info.ExpCurrent + "/" + info.Exp;

            // The avatar is only rebuilt when the action resource differs from the one already
            // shown. The load callback stores the new avatar and sets its depth to 100.
            if (id != resID) {
                resID = id;

                GameObject.Destroy(avatar);
                Avatar.GetAvatar(resID, transform.Find("topLeft"), transform.Find("bottomRight"),
                                 (Avatar ava) => { avatar = ava; avatar.Depth = 100; },
                                 transform, 180);
            }
        }
    }

    public HeroConf Conf {
        get {
            return conf;
        }
        set {
            // Clearing info makes Info return null while a config entry is displayed.
            info = null;
            conf = value;
            int id = conf.actionResId;

            nameSprite.gameObject.SetActive(true);
            nameLabel.gameObject.SetActive(true);
            enoughSprite.gameObject.SetActive(true);
            fightSprite.gameObject.SetActive(true);
            star.SetActive(true);
            slider.gameObject.SetActive(true);

            nameLabel.text = conf.name;

            // 进化材料是否足够
            enoughSprite.gameObject.SetActive(ItemManager.GetItemCnt(conf.chipId) 
                >= HeroShengxingXML.GetShengxingConf(conf.baseStar).itemCnt);
            
            // 不是主英雄显示出战
            fightSprite.gameObject.SetActive(false);
            
            // 品质
            qualitySprite[0].gameObject.SetActive(false);
            qualitySprite[HeroQuality.GetQualityType(conf.baseQuality)].gameObject.SetActive(true);

            // 星级
            for (int i = 1; i <= 5; ++i) {
                UISprite sprite = starList[i - 1];
                if (i <= conf.baseStar) {
                    sprite.gameObject.SetActive(true);
                } else {
                    sprite.gameObject.SetActive(false);
                }
            }

            // 进化材料进度条
            slider.value = Mathf.Min(1, (float)ItemManager.GetItemCnt(conf.chipId) 
                    / (float)HeroShengxingXML.GetShengxingConf(conf.baseStar).itemCnt);
            // Owned chips are compared with the itemCnt for the config's base star: 30 chips
            // against 50 hides the enough mark, sets the slider to 0.6 and shows 30/50, while 60
            // chips shows the mark and clamps the slider to 1.
            sliderLabel.text = ItemManager.GetItemCnt(conf.chipId) + "/" + HeroShengxingXML.GetShengxingConf(conf.baseStar).itemCnt;
            
            if (id != resID) {
                resID = id;

                GameObject.Destroy(avatar);
                Avatar.GetAvatar(resID, transform.Find("topLeft"), transform.Find("bottomRight"),
                                 (Avatar ava) => { avatar = ava; avatar.Depth = 100; },
                                 transform, 180);
            }
        }
    }

    /// <summary>
    /// Returns the card to its empty state. It clears both data sources and destroys the avatar.
    /// Resetting resID to 0 means the next Info or Conf always loads a new avatar.
    /// </summary>
    public void Clear() {
        info = null;
        conf = null;
        resID = 0;

        IsSelect = false;

        nameSprite.gameObject.SetActive(false);
        nameLabel.gameObject.SetActive(false);
        enoughSprite.gameObject.SetActive(false);
        fightSprite.gameObject.SetActive(false);
        star.SetActive(false);
        slider.gameObject.SetActive(false);

        GameObject.Destroy(avatar);
        foreach (UISprite sprite in qualitySprite) {
            sprite.gameObject.SetActive(false);
        }
        // After every quality sprite is hidden, only the placeholder at index 0 stays visible.
        qualitySprite[0].gameObject.SetActive(true);
    }
}
