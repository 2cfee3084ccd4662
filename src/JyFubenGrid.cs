/*
 * Builds a fuben card from a loaded grid object and fills it from a FubenConf. The card shows the
 * name, a LevelLimit label, a lock, three star slots and either a background image or, when
 * BossType is non-zero, a bust texture of the last target. The inner Panel starts transparent in
 * Awake, and the Conf setter switches it to visible 0.4 seconds after assignment. The lock and
 * stars depend on whether FubenManager holds an entry for the conf's ID.
 */
using UnityEngine;
using ProtoBuf;

public class JyFubenGrid : MonoBehaviour {
    private FubenConf conf;
    private string image;
    private UITexture bgTexture;
    private UITexture bossTexture;
    private UIPanel panel;

    /// <summary>
    /// Loads the UI_JY_FUBEN grid object and attaches a new JyFubenGrid to it; callers then assign
    /// Conf.
    /// </summary>
    public static JyFubenGrid GetGrid() {
        GameObject gameObject = Main.Instance.StartLoadGrid("UI_JY_FUBEN");
        return gameObject.AddComponent<JyFubenGrid>();
    }

    private void Awake() {
        panel = transform.Find("Panel").gameObject.GetComponent<UIPanel>();
        bossTexture = transform.Find("Panel/bossTexture").gameObject.GetComponent<UITexture>();
        SetPanelAlpha(0, 0);
    }

    /// <summary>
    /// Alpha is a uint, so only whole values can be requested; this file passes 0 for hidden and 1
    /// for shown, both with zero duration.
    /// </summary>
    public void SetPanelAlpha(float time, uint alpha) {
        if (panel != null) {
            TweenAlpha.Begin(panel.gameObject, time, alpha);
        }
    }

    /// <summary>
    /// There is no null check here, unlike SetPanelAlpha, so Awake must already have found Panel.
    /// </summary>
    public void SetPanelDepth(int depth) {
        panel.depth = depth;
    }

    public FubenConf Conf {
        get {
            return conf;
        }
        set {
            conf = value;
            SetTimeout.Start(delegate() {
                SetPanelAlpha(0, 1);
            }, 0.4f);
            
            bgTexture = CommonUtil.GetComponent<UITexture>(transform, "bgTexture");
            CommonUtil.GetComponent<UILabel>(transform, "Panel/nameLabel").text = conf.Name;
            transform.Find("bossSprite").gameObject.SetActive(conf.BossType != 0);
            CommonUtil.GetComponent<UILabel>(transform, "Panel/levelLabel").text = LanguageXml.GetLanguage("推荐等级：") + conf.LevelLimit;
            transform.Find("Panel/lock").gameObject.SetActive(FubenManager.Contains(conf.ID) == false);
            // All three slots are first reset to empty, so a reused card does not keep an earlier
            // fuben's stars.
            transform.Find("starBgSprite_1").gameObject.SetActive(true);
            transform.Find("starBgSprite_2").gameObject.SetActive(true);
            transform.Find("starBgSprite_3").gameObject.SetActive(true);
            transform.Find("starSprite_1").gameObject.SetActive(false);
            transform.Find("starSprite_2").gameObject.SetActive(false);
            transform.Find("starSprite_3").gameObject.SetActive(false);

            if (FubenManager.Contains(conf.ID) == true) {
                FubenInfo fubenInfo = FubenManager.GetInfo(conf.ID);
                // With Star = 2, starSprite_1 and starSprite_2 are filled and only starBgSprite_3
                // stays visible. Star = 0 leaves all three slots empty.
                transform.Find("starBgSprite_1").gameObject.SetActive(fubenInfo.Star < 1);
                transform.Find("starBgSprite_2").gameObject.SetActive(fubenInfo.Star < 2);
                transform.Find("starBgSprite_3").gameObject.SetActive(fubenInfo.Star < 3);
                transform.Find("starSprite_1").gameObject.SetActive(fubenInfo.Star >= 1);
                transform.Find("starSprite_2").gameObject.SetActive(fubenInfo.Star >= 2);
                transform.Find("starSprite_3").gameObject.SetActive(fubenInfo.Star >= 3);
            }

            if (conf.BossType == 0) {
                // image remembers the last requested background, so reassigning a conf with the
                // same BgTexture skips the reload.
                if (image != conf.BgTexture) {
                    image = conf.BgTexture;
                    TextureLoader.Load(AssetUtil.GetFubenImageUrl(image), delegate(Texture2D texture) {
                        // The loaded texture is applied only while bgTexture is still set.
                        if (bgTexture != null) {
                            bgTexture.mainTexture = texture;
                        }
                    });
                }
            }
            else {
                int heroResId = 0;
                // The bust comes from the last entry in TargetNpcList. If a hero config exists for
                // that ID, its actionResId is used; otherwise actionId is taken from the npcMap
                // entry of the fubenMap copy's last target.
                int targetNpcId = conf.TargetNpcList[conf.TargetNpcList.Count - 1];
                if (SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(targetNpcId)) {
                    heroResId = SingletonInstance<ConfigManager>.Instance.heroConfMap[targetNpcId].actionResId;
                }
                else {
                    FubenConf fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[conf.ID];
                    heroResId = SingletonInstance<ConfigManager>.Instance.npcMap[fubenConf.TargetNpcList[fubenConf.TargetNpcList.Count - 1]].actionId;
                }
                
                TextureLoader.Load(AssetUtil.GetHeroBustIconUrl(heroResId), delegate(Texture2D texture) {
                    if (bossTexture != null) {
                        bossTexture.mainTexture = texture;
                    }
                });
            }
        }
    }
}
