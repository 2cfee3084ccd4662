/*
 * Shows one chapter card from a FubenChapterInfo. Assigning Info hides every child and destroys
 * any earlier reward particle. If FubenManager reports the chapter closed, the card is greyed and
 * shows a lock; otherwise it shows earned against possible stars and one of three reward sprites
 * chosen from rewardStateList. A particle sits under bonus while any reward has state 1. Awake
 * caches the children and attaches a GuideInfo to the bonus object.
 */
using UnityEngine;
using ProtoBuf;

public class JyZhangjieGrid : MonoBehaviour {
    private FubenChapterInfo info;
    private NguiParticle bonusParticle;
    private GameObject state1;
    private GameObject state2;
    private GameObject state3;
    private GameObject star;
    private GameObject bonus;
    private GameObject bonusSprite;
    private GameObject lockSprite;

    /// <summary>
    /// Loads the UI_JY_CHAPTER grid object and attaches a new JyZhangjieGrid to it.
    /// </summary>
    public static JyZhangjieGrid GetGrid() {
        GameObject gameObject = Main.Instance.StartLoadGrid("UI_JY_CHAPTER");
        return gameObject.AddComponent<JyZhangjieGrid>();
    }

    private void Awake() {
        state1 = transform.Find("bonus/Sprite_1").gameObject;
        state2 = transform.Find("bonus/Sprite_2").gameObject;
        state3 = transform.Find("bonus/Sprite_3").gameObject;
        star = transform.Find("star").gameObject;
        bonus = transform.Find("bonus").gameObject;
        bonusSprite = transform.Find("bonusSprite").gameObject;
        lockSprite = transform.Find("lockSprite").gameObject;
        transform.Find("star/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("已获得");
        GuideInfo guideInfo = bonus.AddComponent<GuideInfo>();
        guideInfo.id = 100027;
        guideInfo.transform = bonus.transform;
        guideInfo.isClick = false;
    }

    public FubenChapterInfo Info {
        get {
            return info;
        }
        set {
            info = value;
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = info.name;
            state1.SetActive(false);
            state2.SetActive(false);
            state3.SetActive(false);
            star.SetActive(false);
            bonus.SetActive(false);
            bonusSprite.SetActive(false);
            lockSprite.SetActive(false);
            // Destroying the old particle keeps a reassigned card from showing a stale reward
            // effect.
            if (bonusParticle != null) {
                Destroy(bonusParticle.gameObject);
                bonusParticle = null;
            }

            if (FubenManager.GetChapterIsOpen((int)info.id) == true) {
                CommonUtil.GetComponent<UITexture>(transform, "bg").color = Color.white;
                CommonUtil.GetComponent<UILabel>(transform, "nameLabel").color = Color.white;
                transform.Find("star").gameObject.SetActive(true);
                transform.Find("bonus").gameObject.SetActive(true);
                transform.Find("bonusSprite").gameObject.SetActive(true);
                int star = 0;
                int totalStar = 0;
                // Each fuben whose ChapterID matches adds 3 to the possible total and, when
                // FubenManager has a record for it, adds its Star to the earned total. For
                // example, four fubens with records of 3, 2 and 1 stars plus one without a record
                // give "6/12".
                foreach (FubenConf conf in SingletonInstance<ConfigManager>.Instance.fubenMap.Values) {
                    if (conf.ChapterID == info.id) {
                        if (FubenManager.Contains(conf.ID) == true) {
                            star += FubenManager.GetInfo(conf.ID).Star;
                        }

                        totalStar += 3;
                    }
                }

                CommonUtil.GetComponent<UILabel>(transform, "star/starLabel").text = star + "/" + totalStar;
                // An empty state list shows state1 without reading the reward config.
                if (info.rewardStateList.Count == 0) {
                    state1.SetActive(true);
                }
                else {
                    int count1 = 0;
                    int count2 = 0;
                    int count3 = 0;
                    // Only the first min(3, introStarCount) states are read, one for each entry in
                    // the chapter's starList.
                    int introStarCount = SingletonInstance<ConfigManager>.Instance.GetFubenRewardConf((int)info.id).starList.Count;
                    for (int i = 0; i < 3; i++) {
                        if (i < introStarCount) {
                            uint state = info.rewardStateList[i];
                            // State 0 adds to count1, state 1 adds to count2 and creates the
                            // particle once, and state 2 adds to count3; any other value is
                            // ignored.
                            if (state == 0) {
                                count1++;
                            }
                            else if (state == 1) {
                                count2++;
                                if (bonusParticle == null) {
                                    bonusParticle = NguiParticle.GetParticle("10001171", null);
                                    bonusParticle.transform.parent = transform.Find("bonus");
                                    bonusParticle.transform.localScale = Vector3.one;
                                    bonusParticle.transform.localPosition = Vector3.zero;
                                }
                            }
                            else if (state == 2) {
                                count3++;
                            }
                        }
                    }

                    // With three entries, [0,0,0] lights only state1, [2,2,2] lights only state3,
                    // and [2,2,0] or [1,0,0] lights only state2. With introStarCount 0 nothing is
                    // read and both state1 and state3 light; above 3, neither of them can.
                    state1.SetActive(count1 == introStarCount);
                    state2.SetActive(count2 > 0 || (count3 > 0 && count3 < introStarCount));
                    state3.SetActive(count3 == introStarCount);
                }
            }
            else {
                // A closed chapter shows neither the star count nor the reward icon, since the
                // reset above left them hidden.
                CommonUtil.GetComponent<UITexture>(transform, "bg").color = Color.grey;
                CommonUtil.GetComponent<UILabel>(transform, "nameLabel").color = Color.grey;
                lockSprite.SetActive(true);
            }
        }
    }
}
