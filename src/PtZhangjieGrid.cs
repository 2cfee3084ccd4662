/*
 * Shows one chapter card from a FubenChapterInfo. Assigning Info hides the star, bonus, lock and
 * reward sprites and destroys any earlier particle. If FubenManager reports the chapter closed,
 * the card is greyed and shows a lock; otherwise it shows earned against possible stars and one of
 * three reward sprites chosen from rewardStateList. A particle sits under bonus while any reward
 * is in state 1. Awake caches the three reward sprites and sets the star caption.
 */
using UnityEngine;
using ProtoBuf;

public class PtZhangjieGrid : MonoBehaviour {
    private FubenChapterInfo info;
    private NguiParticle bonusParticle;
    private GameObject state1;
    private GameObject state2;
    private GameObject state3;

    /// <summary>
    /// Loads the UI_PT_CHAPTER grid object and attaches a new PtZhangjieGrid to it.
    /// </summary>
    public static PtZhangjieGrid GetGrid() {
        GameObject gameObject = Main.Instance.StartLoadGrid("UI_PT_CHAPTER");
        return gameObject.AddComponent<PtZhangjieGrid>();
    }

    private void Awake() {
        state1 = transform.Find("bonus/Sprite_1").gameObject;
        state2 = transform.Find("bonus/Sprite_2").gameObject;
        state3 = transform.Find("bonus/Sprite_3").gameObject;
        transform.Find("star/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("已获得");
    }

    public FubenChapterInfo Info {
        get {
            return info;
        }
        set {
            info = value;
            CommonUtil.GetComponent<UILabel>(transform, "nameLabel").text = info.name;
            transform.Find("star").gameObject.SetActive(false);
            transform.Find("bonus").gameObject.SetActive(false);
            transform.Find("lockSprite").gameObject.SetActive(false);
            state1.SetActive(false);
            state2.SetActive(false);
            state3.SetActive(false);
            // Removing the previous particle stops a reassigned card from keeping a stale effect.
            if (bonusParticle != null) {
                Destroy(bonusParticle.gameObject);
                bonusParticle = null;
            }

            if (FubenManager.GetChapterIsOpen((int)info.id) == true) {
                CommonUtil.GetComponent<UITexture>(transform, "bg").color = Color.white;
                CommonUtil.GetComponent<UILabel>(transform, "nameLabel").color = Color.white;
                transform.Find("star").gameObject.SetActive(true);
                transform.Find("bonus").gameObject.SetActive(true);
                int star = 0;
                int totalStar = 0;
                // Every fuben in this chapter adds 3 possible stars and, when FubenManager has a
                // record for it, its earned Star. For example, two fubens with 3 and 1 stars plus
                // one without a record give "4/9".
                foreach (FubenConf conf in SingletonInstance<ConfigManager>.Instance.fubenMap.Values) {
                    if (conf.ChapterID == info.id) {
                        if (FubenManager.Contains(conf.ID) == true) {
                            star += FubenManager.GetInfo(conf.ID).Star;
                        }

                        totalStar += 3;
                    }
                }

                CommonUtil.GetComponent<UILabel>(transform, "star/starLabel").text = star + "/" + totalStar;
                // An empty state list means state1, without reading the reward config.
                if (info.rewardStateList.Count == 0) {
                    state1.SetActive(true);
                }
                else {
                    int count1 = 0;
                    int count2 = 0;
                    int count3 = 0;
                    // The loop reads one state for each starList entry, capped at three.
                    int introStarCount = SingletonInstance<ConfigManager>.Instance.GetFubenRewardConf((int)info.id).starList.Count;
                    for (int i = 0; i < 3; i++) {
                        if (i < introStarCount) {
                            uint state = info.rewardStateList[i];
                            if (state == 0) {
                                count1++;
                            }
                            else if (state == 1) {
                                count2++;
                                // The particle is created only for the first state-1 entry found.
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

                    // With three entries, all 0 gives state1 and all 2 gives state3. Any 1, or a
                    // mix that contains some 2, gives state2; for example, [2,0,0] makes count3 =
                    // 1 and lights state2. With introStarCount 0 both state1 and state3 light;
                    // above 3, neither can.
                    state1.SetActive(count1 == introStarCount);
                    state2.SetActive(count2 > 0 || (count3 > 0 && count3 < introStarCount));
                    state3.SetActive(count3 == introStarCount);
                }
            }
            else {
                // The star count and reward icon stay hidden here because of the reset above.
                CommonUtil.GetComponent<UITexture>(transform, "bg").color = Color.grey;
                CommonUtil.GetComponent<UILabel>(transform, "nameLabel").color = Color.grey;
                transform.Find("lockSprite").gameObject.SetActive(true);
            }
        }
    }
}
