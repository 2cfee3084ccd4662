/*
 * Builds a fuben card from a loaded grid object and fills it from a FubenConf. The card shows the
 * name, a LevelLimit label, a lock, three star slots and either a background image or, for a
 * non-zero BossType, a bust texture of the last target. Boss fubens also show bossSprite and
 * bossSprite1 inside the Panel, plus a bossMask that is hidden on assignment and decided 0.4
 * seconds later along with the panel fade-in. The inner Panel starts transparent in Awake.
 */
using UnityEngine;
using ProtoBuf;

public class PtFubenGrid : MonoBehaviour {
    private FubenConf conf;
    private string image;
    private UITexture bgTexture;
    private UITexture bossTexture;
    private GameObject bossMask;
    private UIPanel panel;

    /// <summary>
    /// Loads the UI_PT_FUBEN grid object and attaches a new PtFubenGrid to it; callers then assign
    /// Conf.
    /// </summary>
    public static PtFubenGrid GetGrid() {
        GameObject gameObject = Main.Instance.StartLoadGrid("UI_PT_FUBEN");
        return gameObject.AddComponent<PtFubenGrid>();
    }

    private void Awake() {
        panel = transform.Find("Panel").gameObject.GetComponent<UIPanel>();
        bossTexture = transform.Find("Panel/bossTexture").gameObject.GetComponent<UITexture>();
        bossMask = transform.Find("Panel/bossMask").gameObject;
        SetPanelAlpha(0, 0);
    }

    /// <summary>
    /// Alpha is a uint, so only whole values are possible; this file passes 0 for hidden and 1 for
    /// shown, both with zero duration.
    /// </summary>
    public void SetPanelAlpha(float time, uint alpha) {
        if (panel != null) {
            TweenAlpha.Begin(panel.gameObject, time, alpha);
        }
    }

    /// <summary>
    /// There is no null check here, so Awake must already have found Panel.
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
            // The mask is hidden now and decided in the delayed callback, so it cannot appear
            // before the panel becomes visible.
            bossMask.SetActive(false);
            SetTimeout.Start(delegate() {
                SetPanelAlpha(0, 1);
                // conf is read when the callback fires, so if Conf is reassigned within 0.4
                // seconds the latest fuben decides the mask. The null checks cover a destroyed
                // mask or a cleared conf.
                if (bossMask != null && conf != null) {
                    bossMask.SetActive(conf.BossType != 0);
                }
            }, 0.4f);

            bgTexture = CommonUtil.GetComponent<UITexture>(transform, "bgTexture");
            CommonUtil.GetComponent<UILabel>(transform, "Panel/nameLabel").text = conf.Name;
            transform.Find("bossSprite").gameObject.SetActive(conf.BossType != 0);
            transform.Find("Panel/bossSprite1").gameObject.SetActive(conf.BossType != 0);
            CommonUtil.GetComponent<UILabel>(transform, "Panel/levelLabel").text = LanguageXml.GetLanguage("推荐等级：") + conf.LevelLimit;
            transform.Find("Panel/lock").gameObject.SetActive(FubenManager.Contains(conf.ID) == false);
            // The slots are reset to three empty stars first, so a reused card drops the earlier
            // fuben's stars. A record with Star = 1 then fills only starSprite_1.
            transform.Find("starBgSprite_1").gameObject.SetActive(true);
            transform.Find("starBgSprite_2").gameObject.SetActive(true);
            transform.Find("starBgSprite_3").gameObject.SetActive(true);
            transform.Find("starSprite_1").gameObject.SetActive(false);
            transform.Find("starSprite_2").gameObject.SetActive(false);
            transform.Find("starSprite_3").gameObject.SetActive(false);

            if (FubenManager.Contains(conf.ID) == true) {
                FubenInfo fubenInfo = FubenManager.GetInfo(conf.ID);
                transform.Find("starBgSprite_1").gameObject.SetActive(fubenInfo.Star < 1);
                transform.Find("starBgSprite_2").gameObject.SetActive(fubenInfo.Star < 2);
                transform.Find("starBgSprite_3").gameObject.SetActive(fubenInfo.Star < 3);
                transform.Find("starSprite_1").gameObject.SetActive(fubenInfo.Star >= 1);
                transform.Find("starSprite_2").gameObject.SetActive(fubenInfo.Star >= 2);
                transform.Find("starSprite_3").gameObject.SetActive(fubenInfo.Star >= 3);
            }

            if (conf.BossType == 0) {
                // image caches the last requested background name, so an unchanged BgTexture is
                // not loaded again.
                if (image != conf.BgTexture) {
                    image = conf.BgTexture;
                    TextureLoader.Load(AssetUtil.GetFubenImageUrl(image), delegate(Texture2D texture) {
                        if (bgTexture != null) {
                            bgTexture.mainTexture = texture;
                        }
                    });
                }
            }
            else {
                int heroResId = 0;
                // The bust belongs to the last target in TargetNpcList. A matching hero config
                // gives actionResId; otherwise actionId comes from the npcMap entry of the
                // fubenMap copy's last target.
                int targetNpcId = conf.TargetNpcList[conf.TargetNpcList.Count - 1];
                if (SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(targetNpcId)) {
                    heroResId = SingletonInstance<ConfigManager>.Instance.heroConfMap[targetNpcId].actionResId;
                }
                else {
                    FubenConf fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[conf.ID];
                    heroResId = SingletonInstance<ConfigManager>.Instance.npcMap[fubenConf.TargetNpcList[fubenConf.TargetNpcList.Count - 1]].actionId;
                }
                
                TextureLoader.Load(AssetUtil.GetHeroBustIconUrl(heroResId), delegate(Texture2D texture) {
                    // The loaded texture is applied only while bossTexture is still set.
                    if (bossTexture != null) {
                        bossTexture.mainTexture = texture;
                    }
                });
            }
        }
    }
}
