/*
 * Keeps a battle character's floating HUD in place above it: a ground shadow, HP and extra-HP
 * bars, a name label, a skill icon, a chat bubble and a timed surprise-reward label, all parented
 * to the scene's UI layer. Update re-projects each visible element every frame from the head
 * muzzle's world position into UI space, and GetOffsetY stacks them using the heights registered
 * in hudOffsetMap. Damage, heal, chakra and dodge popups go through tweenQueue, while buff icons
 * wait in effectCharacterIdList until that queue is empty. The surprise label runs a one-second
 * countdown through SetInterval and is claimed by a click that reports to FightManager. OnDestroy
 * clears the pending timers before destroying the created objects, so scheduled callbacks do not
 * reach destroyed ones.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Collections;

public class NameAndHp : MonoBehaviour {

    /// <summary>
    /// Slider inside the blood bar. It is set in InitBloodBar, and SetBlood reads it, so HP or
    /// MAXHP must not be assigned before InitBloodBar runs.
    /// </summary>
    UISlider slider;
    UISlider extraSlider;
    /// <summary>
    /// Cached shadow position. Its y stays at the value from Awake, and Update only copies x and z
    /// from the character, so the shadow keeps its height while the character moves.
    /// </summary>
    Vector3 shadowPostion;
    AutoRendering autoRendering;
    ActionAnimation actionAnimation;
    GameObject blood;
    GameObject shadow;
    GameObject extraBlood;
    /// <summary>
    /// Base for panel depths. SetUIDepth subtracts the character's index from it, so characters
    /// with a lower index draw above those with a higher one.
    /// </summary>
    int maxDepth = 9;
    /// <summary>
    /// Backing values for HP, MAXHP, ExtraMAXHP and ExtraHP. SetBlood and SetExtraBlood use them as
    /// ratios to drive the sliders.
    /// </summary>
    float _HP = 100;
    float _MAXHP = 100;
    float _extraMAXHP = 100;
    float _extraHP = 0;
    /// <summary>
    /// Extra downward shift applied to the blood bar after projection, in UI world units.
    /// </summary>
    Vector3 bloodOffset = new Vector3(0f, -0.02f, 0f);
    Vector3 bloodLocalScale = new Vector3(0.7f, 0.7f, 1f);
    Vector3 nameContainerLocalScale = new Vector3(0.9f, 0.9f, 0.9f);
    Vector3 skillIconGoLocalScale = new Vector3(0.8f, 0.8f, 0.8f);
    Vector3 surpriseLabelGoLocalScale = new Vector3(0.9f, 0.9f, 0.9f);
    Vector3 extraBloodLocalScale = new Vector3(0.7f, 0.7f, 1f);
    UITexture skillIcon;
    GameObject skillIconGo;
    /// <summary>
    /// Last skill id passed to ShowSkillIcon. The parameterless ShowSkillIcon reuses it, and
    /// HideSkillIcon resets it to 0 unless told not to.
    /// </summary>
    int skillId = 0;
    /// <summary>
    /// Pending buff icons, one entry per effect character id. They are consumed from the front by
    /// ChangeAttribute().
    /// </summary>
    List<FlyAttribute> effectCharacterIdList;
    /// <summary>
    /// True for 0.3 s after a buff icon starts flying. This keeps the next icon from starting until
    /// FlyAttributeComplete clears it.
    /// </summary>
    bool isAttributeFly = false;
    GameObject headMuzzle2;
    Transform headMuzzle;
    Transform UILayer;
    GameObject nameContainer;
    GameObject fightChat;
    Camera mainCamera;
    GameObject surpriseLabel;
    UILabel surpriseLabelNum;
    UISprite surpriseLabelIcon;
    /// <summary>
    /// Height of each registered HUD element, keyed by type. GetOffsetY sums these to stack
    /// elements, and entries are added when an element is first created.
    /// </summary>
    Dictionary<HUDEnum, float> hudOffsetMap;
    /// <summary>
    /// The GameObject for each registered HUD type. GetOffsetY checks activeSelf here, so a hidden
    /// element takes no space in the stack.
    /// </summary>
    Dictionary<HUDEnum, GameObject> hudGameObjectMap;
    bool isPlayedSurpriseLabel = false;
    int surpriseLabelQuality = 0;
    /// <summary>
    /// Popups waiting to fly. TweenHudTarget appends to it or prepends to it, and
    /// CheckTweenHudTarget removes items from the front.
    /// </summary>
    List<GameObject> tweenQueue;
    bool isPlayingTween = false;
    UILabel countDownTxt;
    /// <summary>
    /// Countdown length in seconds, taken from remainTime. currentContinueTime counts the ticks,
    /// and reaching this value ends the reward.
    /// </summary>
    int maxContinueTime;
    int currentContinueTime = 0;
    /// <summary>
    /// Set once the surprise label has been clicked and its fly animation started. IsSurpriseShow
    /// then reports false.
    /// </summary>
    bool isPlaySurpriseLabel = false;
    int itemType;
    int itemNum;
    int maxSurpriseBg = 7;
    NguiParticle highQualityParticle;
    GameObject bossHurtMuzzle;
    GameObject surpriseLabelBg1;
    GameObject surpriseLabelBg2;

    /// <summary>
    /// One queued buff icon: the sprite id to show plus the buff it came from. The buff decides
    /// whether the up or down arrow is shown.
    /// </summary>
    private struct FlyAttribute {
        public string effectCharacterId;
        public BuffConf buffConf;
    }

    /// <summary>
    /// The numeric order sets the stacking order: GetOffsetY sums the heights of every lower value
    /// from 0 upward. extraBlood is -1, so that loop never counts it, and it is placed below the
    /// blood bar instead.
    /// </summary>
    private enum HUDEnum {
        extraBlood = -1,
        blood = 0,
        nameLabel,
        skillIcon,
        surpriseLabel,
        fightChat
    }

    /// <summary>
    /// Values 1–4 line up with the raw itemType cases used by the surprise-label icon and particle
    /// switches.
    /// </summary>
    public enum SurpriseRewardType {
        money = 1,
        exp = 2,
        diamond = 3,
        xiuliandian = 4,
    }

    /// <summary>
    /// Creates the shadow as a sibling of this object, under the same parent, not as a child, so
    /// the shadow does not inherit the character's transform. This needs gameObject to have a
    /// parent and an ActionAnimation component. The head muzzle taken here is the anchor for every
    /// HUD projection.
    /// </summary>
    void Awake() {
        hudOffsetMap = new Dictionary<HUDEnum, float>();
        hudGameObjectMap = new Dictionary<HUDEnum, GameObject>();
        mainCamera = Camera.main;
        shadow = Instantiate(Resources.Load("UI/PlayerShadow", typeof(GameObject))) as GameObject;
        shadowPostion = gameObject.transform.position;
        shadow.transform.rotation = gameObject.transform.rotation;
        shadow.transform.parent = gameObject.transform.parent.transform;
        shadow.transform.position = shadowPostion;
        autoRendering = shadow.AddComponent<AutoRendering>();
        shadow.transform.Find("Sprite").gameObject.AddComponent<CheckRendering>();
        actionAnimation = gameObject.GetComponent<ActionAnimation>();
        UILayer = SceneManager.Instance.Scene.UILayer.transform;
        effectCharacterIdList = new List<FlyAttribute>();
        headMuzzle2 = actionAnimation.getMuzzle(gameObject, 101);
        headMuzzle = actionAnimation.HeadMuzzle.transform;
        tweenQueue = new List<GameObject>();
    }

    /// <summary>
    /// Sets a UIPanel depth of maxDepth minus the character index, for example 9 - 2 = 7 for index
    /// 2. Objects without a UIPanel are left unchanged.
    /// </summary>
    void SetUIDepth(GameObject go) {
        var panel = go.GetComponent<UIPanel>();
        if (go != null && panel != null) {
            panel.depth = maxDepth - actionAnimation.index;
        }
    }

    /// <summary>
    /// Timers are cleared first so that no scheduled countdown, tween or hide callback fires
    /// against the objects destroyed below.
    /// </summary>
    public void OnDestroy() {
        tweenQueue.Clear();
        SetTimeout.Clear(NextTweenHudTarget);
        SetTimeout.Clear(HideSurpriseLabel);
        SetInterval.Clear(CountDownSurprise);
        SetTimeout.Clear(CountDownNextTween);
        SetTimeout.Clear(HideCountDownTxt);
        SetTimeout.Clear(HideSkillIconBy);

        Destroy(blood);
        Destroy(extraBlood);
        Destroy(shadow);
        Destroy(skillIconGo);
        Destroy(nameContainer);
        Destroy(surpriseLabel);
        Destroy(highQualityParticle);
    }

    /// <summary>
    /// True while a surprise label exists and has not yet been claimed by a click.
    /// </summary>
    public bool IsSurpriseShow {
        get {
            return surpriseLabel != null && !isPlaySurpriseLabel;
        }
    }

    /// <summary>
    /// Repositions only while the character is alive in the scene and shown. Each element is moved
    /// only when it exists and is active, because GetOffsetY reads hudOffsetMap entries that exist
    /// only after creation.
    /// </summary>
    void Update() {
        if (actionAnimation.IsDestroyAll == false && actionAnimation.IsShow()) {
            if (blood != null && blood.activeSelf == true) {
                blood.transform.position = WorldToScreenPosition(GetMuzzlePos(), GetOffsetY(HUDEnum.blood)) + bloodOffset;
            }
            if (nameContainer != null && nameContainer.gameObject.activeSelf == true) {
                nameContainer.transform.position = WorldToScreenPosition(GetMuzzlePos(), GetOffsetY(HUDEnum.nameLabel));
            }
            if (skillIcon != null && skillIcon.gameObject.activeSelf == true) {
                skillIconGo.transform.position = WorldToScreenPosition(GetMuzzlePos(), GetOffsetY(HUDEnum.skillIcon));
            }
            if (extraBlood != null && extraBlood.activeSelf == true) {
                extraBlood.transform.position = WorldToScreenPosition(GetMuzzlePos(), GetOffsetY(HUDEnum.extraBlood));
            }
            if (surpriseLabel != null && surpriseLabel.gameObject.activeSelf == true) {
                surpriseLabel.transform.position = WorldToScreenPosition(GetMuzzlePos(), GetOffsetY(HUDEnum.surpriseLabel));
            }
            if (shadow.activeSelf == true) {
                shadowPostion.x = gameObject.transform.position.x;
                shadowPostion.z = gameObject.transform.position.z;
                shadow.transform.position = shadowPostion;
            }
            if (fightChat != null) {
                // The chat bubble is also shifted 150 units to the right of the head anchor.
                fightChat.transform.position = WorldToScreenPosition(GetMuzzlePos(), GetOffsetY(HUDEnum.fightChat), 150);
            }
        }
    }



    /// <summary>
    /// Adds one fly entry per effect character id in the buff, all sharing the same buffConf, then
    /// tries to start the first one. If popups are still flying, CheckTweenHudTarget starts it
    /// later, once tweenQueue empties.
    /// </summary>
    public void ChangeAttribute(BuffConf buffConf) {

        foreach (string effectCharacterId in buffConf.effectCharacterIdList) {
            FlyAttribute flyAttribute = new FlyAttribute();
            flyAttribute.effectCharacterId = effectCharacterId;
            flyAttribute.buffConf = buffConf;
            effectCharacterIdList.Add(flyAttribute);
        }
        CheckNextFlyAttribute();
    }
    /// <summary>
    /// Removes the oldest pending icon and starts its 0.3 s lock. Callers must make sure the list
    /// is non-empty, as CheckNextFlyAttribute does.
    /// </summary>
    void ChangeAttribute() {
        FlyAttribute flyAttribute = effectCharacterIdList[0];
        string effectCharacterId = flyAttribute.effectCharacterId;
        effectCharacterIdList.RemoveAt(0);
        StartCoroutine(FlyAttributeComplete(0.3f));
        isAttributeFly = true;
        ChangeAttribute(effectCharacterId, flyAttribute.buffConf);
    }
    IEnumerator FlyAttributeComplete(float time) {
        yield return new WaitForSeconds(time);
        isAttributeFly = false;
        CheckNextFlyAttribute();
    }

    /// <summary>
    /// Buff icons start only when no popup is queued or playing, no icon is mid-flight and one is
    /// pending. This keeps icons from overlapping damage numbers.
    /// </summary>
    void CheckNextFlyAttribute() {
        if (tweenQueue.Count <= 0 && isPlayingTween == false && isAttributeFly == false && effectCharacterIdList.Count > 0) {
            ChangeAttribute();
        }
    }

    /// <summary>
    /// Builds one flying buff icon: the sprite named by the id, plus an arrow. Ids that
    /// IsAttributeBuff rejects show no arrow, isDebuff 0 shows Up, and isDebuff 1 shows Down. Any
    /// other isDebuff value leaves both arrows as they are in the prefab. The animation component
    /// is added to this character, not to the icon.
    /// </summary>
    void ChangeAttribute(string effectCharacterId, BuffConf buffConf) {
        GameObject flyAttribute = Instantiate(Resources.Load("UI/FlyAttribute", typeof(GameObject))) as GameObject;
        flyAttribute.name = "flyAttribute " + gameObject.name;
        flyAttribute.transform.parent = UILayer;
        string spriteName = effectCharacterId;
        GameObject attribute = flyAttribute.transform.Find("Attribute").gameObject;
        UISprite attributeSprite = attribute.GetComponent<UISprite>();
        attributeSprite.spriteName = spriteName;
        GameObject Up = flyAttribute.transform.Find("Up").gameObject;
        GameObject Down = flyAttribute.transform.Find("Down").gameObject;
        if (IsAttributeBuff(effectCharacterId) == false) {
            Down.SetActive(false);
            Up.SetActive(false);
        } else if (buffConf.isDebuff == 0) {
            Down.SetActive(false);
            Up.SetActive(true);
        } else if (buffConf.isDebuff == 1) {
            Up.SetActive(false);
            Down.SetActive(true);
        }
        GameObject baseFlag = Instantiate(Resources.Load("UI/HpFlag", typeof(GameObject))) as GameObject;
        baseFlag.transform.parent = UILayer;

        var flyAttributeAnimation = gameObject.AddComponent<AttributeFlyAnimation>();
        flyAttributeAnimation.TweenAttribute(baseFlag, headMuzzle.gameObject, flyAttribute);
    }

    /// <summary>
    /// Picks the bar prefab by copy flag first, then by camp, and registers the blood bar as an
    /// 11-unit-tall base of the HUD stack. Call it once: a second call would hit Dictionary.Add
    /// with an existing key, which throws.
    /// </summary>
    public void InitBloodBar() {
        if (actionAnimation.isCopy) {
            blood = Instantiate(Resources.Load("UI/CopyHeroBloodBar", typeof(GameObject))) as GameObject;
        } else if (actionAnimation.CampType == HeroCampType.self) {
            blood = Instantiate(Resources.Load("UI/SelfBloodBar", typeof(GameObject))) as GameObject;
        } else {
            blood = Instantiate(Resources.Load("UI/EnemyBloodBar", typeof(GameObject))) as GameObject;
        }
        SetUIDepth(blood);
        blood.transform.parent = UILayer;
        blood.transform.localScale = bloodLocalScale;
        slider = blood.GetComponentInChildren<UISlider>();
        slider.value = 1;
        hudOffsetMap.Add(HUDEnum.blood, 11f);
        hudGameObjectMap.Add(HUDEnum.blood, blood);
        // Against the world boss, an enemy gets a shadow three times larger and a separate muzzle
        // that CheckTweenHudTarget uses as the popup origin.
        if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.ONLINE_PVE_WORLD_BOSS && actionAnimation.CampType == HeroCampType.enemy) {
            shadow.transform.localScale = Vector3.one * 3;
            bossHurtMuzzle = actionAnimation.getMuzzle(gameObject, 601);
        } else {
            shadow.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Clamps into [0, MAXHP] before updating the bar. For example, with MAXHP 100, assigning 150
    /// stores 100 and assigning -5 stores 0. Changing MAXHP later does not re-clamp the stored HP.
    /// </summary>
    public float HP {
        set {
            _HP = value;
            _HP = Mathf.Max(0, _HP);
            _HP = Mathf.Min(MAXHP, _HP);
            SetBlood();
        }
        get { return _HP; }
    }

    public float MAXHP {
        set {
            _MAXHP = value;
            SetBlood();
        }
        get { return _MAXHP; }

    }

    /// <summary>
    /// The slider is set to HP / MAXHP, for example 25 / 100 = 0.25. A 0 / 0 ratio is NaN and
    /// leaves the slider untouched.
    /// </summary>
    void SetBlood() {
        var target = _HP / _MAXHP;
        if (!float.IsNaN(target)) {
            var absValue = 3 * (slider.value - target);
            absValue = Mathf.Max(absValue, 0.1f);
            target = Math.Max(0,target);
            slider.value = target;
        }
    }

    /// <summary>
    /// Changing the maximum redraws the extra bar, creating the bar on first use.
    /// </summary>
    public float ExtraMAXHP {
        set {
            _extraMAXHP = value;
            SetExtraBlood();
        }
        get { return _extraMAXHP; }
    }

    /// <summary>
    /// Clamped only at zero; there is no upper clamp against ExtraMAXHP.
    /// </summary>
    public float ExtraHP {
        set {
            _extraHP = value;
            _extraHP = Mathf.Max(0, _extraHP);
            SetExtraBlood();
        }
        get { return _extraHP; }
    }

    /// <summary>
    /// Creates the extra bar lazily on first use and registers it 24 units tall. The bar is shown
    /// only while both the value and the maximum are positive. For example, 30 / 60 gives a slider
    /// of 0.5 and a visible bar, while 0 / 60 hides it.
    /// </summary>
    void SetExtraBlood() {
        if (extraBlood == null) {
            extraBlood = Instantiate(Resources.Load("UI/ExtraBloodBar", typeof(GameObject))) as GameObject;
            extraSlider = extraBlood.GetComponentInChildren<UISlider>();
            extraBlood.transform.parent = UILayer;
            extraBlood.transform.localScale = extraBloodLocalScale;
            SetUIDepth(extraBlood);
            hudOffsetMap.Add(HUDEnum.extraBlood, 24f);
            hudGameObjectMap.Add(HUDEnum.extraBlood, extraBlood);
        }
        var target = _extraHP / _extraMAXHP;
        if (!float.IsNaN(target)) {
            var absValue = 3 * (extraSlider.value - target);
            absValue = Mathf.Max(absValue, 0.1f);
            target = Math.Max(0, target);
            extraSlider.value = target;
            // The bar is hidden when either value is not positive, even though the ratio was
            // already applied.
            if (_extraHP <= 0 || _extraMAXHP <= 0) {
                extraBlood.SetActive(false);
            } else {
                extraBlood.SetActive(true);
            }
        } else {
            extraBlood.SetActive(false);
        }
    }

    /// <summary>
    /// Reports the rendering state tracked by the AutoRendering component added to the shadow in
    /// Awake.
    /// </summary>
    public bool IsRendering() {
        return autoRendering.IsRendering;
    }

    public void ChangeHP(object hp) {
        ChangeHP(hp, false);
    }

    /// <summary>
    /// Shows the gained amount on a pooled popup and queues it behind any other popups.
    /// </summary>
    public void ChangeChakra(int chakra) {
        var addChakraGo = PrefabPoolManager.Instance.GetGameObject("AddChakra");
        var label = addChakraGo.GetComponentInChildren<UILabel>();
        TextureLoader.SetUILabel(label);
        label.text = chakra.ToString();
        TweenHudTarget(addChakraGo);
    }

    /// <summary>
    /// Because (int) on an object unboxes, hp must be a boxed int. A zero amount shows nothing. A
    /// negative amount uses the AddHp popup. A positive amount picks, in order, the critical popup,
    /// the two effect popups for buffBeAttackCharacterId 1001 and 1002, or the plain popup. The
    /// label prints the raw value, so a negative amount keeps its sign. isShowImmediate puts the
    /// popup at the front of the queue.
    /// </summary>
    public void ChangeHP(object hp, bool isCritical, int buffId = 0, bool isShowImmediate = false) {
        BuffConf buffconf = null;
        // The buff is looked up before the zero check, so a non-zero buffId is looked up even when
        // nothing is shown.
        if (buffId != 0) {
            buffconf = SingletonInstance<ConfigManager>.Instance.buffConfMap[buffId];
        }
        if ((int)hp == 0) {
            return;
        }
        GameObject hudTargetGo;
        if ((int)hp < 0) {
            hudTargetGo = PrefabPoolManager.Instance.GetGameObject("AddHp"); ;
        } else {
            if (isCritical == true) {
                hudTargetGo = PrefabPoolManager.Instance.GetGameObject("BaojiHp");
            } else if (buffconf != null && buffconf.buffBeAttackCharacterId == 1001) {
                hudTargetGo = PrefabPoolManager.Instance.GetGameObject("HpDianran");
            } else if (buffconf != null && buffconf.buffBeAttackCharacterId == 1002) {
                hudTargetGo = PrefabPoolManager.Instance.GetGameObject("HpZhongdu");
            } else {
                hudTargetGo = PrefabPoolManager.Instance.GetGameObject("Hp");
                // Only the plain popup carries a tip sprite. It is named after a positive
                // buffBeAttackCharacterId and cleared otherwise, so a reused pooled object does
                // not keep an old tip.
                if (hudTargetGo != null) {
                    UISprite tipsSprite = hudTargetGo.GetComponentInChildren<UISprite>();
                    if (tipsSprite != null) {
                        if (buffconf == null) {
                            tipsSprite.spriteName = string.Empty;
                        } else {
                            if (buffconf.buffBeAttackCharacterId > 0) {
                                tipsSprite.spriteName = buffconf.buffBeAttackCharacterId.ToString();
                            } else {
                                tipsSprite.spriteName = string.Empty;
                            }
                        }
                    }
                }
            }
        }
        // The pool may return null. In that case nothing is shown and nothing is queued.
        if (hudTargetGo != null) {
            var hpLabel = hudTargetGo.GetComponentInChildren<UILabel>();
            hpLabel.text = hp.ToString();
            TweenHudTarget(hudTargetGo, isShowImmediate);
        }
    }

    /// <summary>
    /// Shows one pooled popup when any flag is set. The first true flag in parameter order wins,
    /// and it selects child 1, 2, 3 or 4 under Tween. For example, isShanbi and IsAvoidAtk both
    /// true shows only child 1.
    /// </summary>
    public void ChangeAttribute(bool isShanbi, bool IsAvoidHurt, bool IsAvoidMagicAtk, bool IsAvoidAtk) {
        if (isShanbi || IsAvoidHurt || IsAvoidMagicAtk || IsAvoidAtk) {
            var specialAttribute = PrefabPoolManager.Instance.GetGameObject("SpecialAttribute");
            var tween = specialAttribute.transform.Find("Tween").gameObject;
            var one = tween.transform.Find("1").gameObject;
            var two = tween.transform.Find("2").gameObject;
            var three = tween.transform.Find("3").gameObject;
            var four = tween.transform.Find("4").gameObject;
            if (isShanbi) {
                one.SetActive(true);
                two.SetActive(false);
                three.SetActive(false);
                four.SetActive(false);
            } else if (IsAvoidHurt) {
                one.SetActive(false);
                two.SetActive(true);
                three.SetActive(false);
                four.SetActive(false);
            } else if (IsAvoidMagicAtk) {
                one.SetActive(false);
                two.SetActive(false);
                three.SetActive(true);
                four.SetActive(false);
            } else if (IsAvoidAtk) {
                one.SetActive(false);
                two.SetActive(false);
                three.SetActive(false);
                four.SetActive(true);
            }
            TweenHudTarget(specialAttribute);
        }
    }

    /// <summary>
    /// A normal popup goes to the back of the queue. An immediate one is placed at the front of a
    /// fresh list, followed by the existing items.
    /// </summary>
    private void TweenHudTarget(GameObject hudTarget, bool isShowImmediate = false) {
        if (!isShowImmediate) {
            tweenQueue.Add(hudTarget);
        } else {
            var tempTweenQueue = new List<GameObject>();
            tempTweenQueue.Add(hudTarget);
            tempTweenQueue.AddRange(tweenQueue);
            tweenQueue = tempTweenQueue;
        }
        CheckTweenHudTarget();
    }

    /// <summary>
    /// Each pass removes one popup, reparents it to the UI layer and tweens it from the head
    /// muzzle, or from the boss muzzle in the world-boss case. NextTweenHudTarget is then called
    /// straight away, so one call starts every queued popup in order without waiting for earlier
    /// tweens to finish. Once the queue is empty, the pending buff icons are checked.
    /// </summary>
    private void CheckTweenHudTarget() {
        if (tweenQueue.Count > 0) {
            if (isPlayingTween == false) {
                isPlayingTween = true;
                GameObject hudTarget = tweenQueue[0];
                tweenQueue.RemoveAt(0);
                hudTarget.transform.parent = UILayer;
                var attributeFlyAnimation = hudTarget.AddComponent<AttributeFlyAnimation>();
                GameObject baseFlag = PrefabPoolManager.Instance.GetGameObject("HpFlag");
                // The HpFlag marker is placed beside the character, under its parent, not in the
                // UI layer.
                baseFlag.transform.parent = gameObject.transform.parent;
                if (BattlePVPManager.PvpType == (uint)PvpTypeEnum.ONLINE_PVE_WORLD_BOSS && actionAnimation.CampType == HeroCampType.enemy) {
                    attributeFlyAnimation.Tween(bossHurtMuzzle.gameObject, hudTarget, baseFlag);
                } else {
                    attributeFlyAnimation.Tween(headMuzzle.gameObject, hudTarget, baseFlag);
                }
                NextTweenHudTarget();
            }
        } else {
            CheckNextFlyAttribute();
        }
    }

    private void NextTweenHudTarget() {
        isPlayingTween = false;
        CheckTweenHudTarget();
    }

    /// <summary>
    /// Returns the vertical offset above the head anchor. Blood sits at 0. The extra bar sits below
    /// it at -(11 + 24/2) = -23. Every other type adds the heights of the active lower types and
    /// half of its own height. For example, the skill icon with blood and name visible gets 11 + 36
    /// + 53/2 = 73.5, or 37.5 with the name hidden. The type itself must already be in
    /// hudOffsetMap, and extraBlood also needs blood there.
    /// </summary>
    private float GetOffsetY(HUDEnum hudType) {
        var y = 0f;
        switch (hudType) {
            case HUDEnum.extraBlood:
                y = -hudOffsetMap[HUDEnum.blood] - hudOffsetMap[HUDEnum.extraBlood] / 2;
                break;
            case HUDEnum.blood:
                y = 0;
                break;
            default:
                for (int i = 0; i < (int)hudType; i++) {
                    var tempHudType = (HUDEnum)i;
                    // The map only holds types created so far, so missing or inactive elements
                    // take no space.
                    if (hudGameObjectMap != null && hudGameObjectMap.ContainsKey(tempHudType)) {
                        var hudGameObject = hudGameObjectMap[tempHudType];
                        if (hudGameObject != null && hudGameObject.activeSelf == true) {
                            y += hudOffsetMap[tempHudType];
                        }
                    }
                }
                y += hudOffsetMap[hudType] / 2;
                break;
        }
        return y;
    }

    private Vector3 GetMuzzlePos() {
        return headMuzzle.position;
    }

    /// <summary>
    /// Hides the bars without destroying them; ShowBloodBar restores them.
    /// </summary>
    public void HideBloodBar() {
        if (blood != null) {
            blood.SetActive(false);
        }
        if (extraBlood != null) {
            extraBlood.SetActive(false);
        }
    }

    /// <summary>
    /// The extra bar comes back only while extra HP is positive, matching the rule in
    /// SetExtraBlood.
    /// </summary>
    public void ShowBloodBar() {
        if (blood != null) {
            blood.SetActive(true);
        }
        if (_extraHP > 0 && extraBlood != null) {
            extraBlood.SetActive(true);
        }
    }

    public void HideShadow() {
        shadow.SetActive(false);
    }

    public void ShowShadow() {
        shadow.SetActive(true);
    }

    public void ShowSkillIcon() {
        ShowSkillIcon(skillId);
    }

    /// <summary>
    /// Creates the icon object once, on the first positive id, and registers it 53 units tall. The
    /// texture reloads only when the id changes, and it is applied in the loader's callback, so the
    /// previous texture can stay visible until the load returns. The icon is visible only for a
    /// positive id while the character is shown and alive and not in its attack-skill camera.
    /// Showing it also cancels a pending hide from HideSkillIcon.
    /// </summary>
    public void ShowSkillIcon(int skillId) {
        if (skillIconGo == null && skillId > 0) {
            skillIconGo = Instantiate(Resources.Load("UI/FightSkillIcon", typeof(GameObject))) as GameObject;
            skillIcon = skillIconGo.transform.Find("SkillIcon").GetComponent<UITexture>();
            skillIconGo.transform.localScale = skillIconGoLocalScale;
            skillIconGo.transform.parent = UILayer;
            SetUIDepth(skillIconGo);
            hudOffsetMap.Add(HUDEnum.skillIcon, 53f);
            hudGameObjectMap.Add(HUDEnum.skillIcon, skillIconGo);
        }
        if (this.skillId != skillId) {
            this.skillId = skillId;
            if (skillId > 0) {
                SkillConf skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[skillId];
                TextureLoader.Load(AssetUtil.GetSkillIconUrl(skillConf.IconId),
                    (Texture2D texture) => {
                        skillIcon.mainTexture = texture;
                    });
            }
        }

        if (skillIconGo != null) {
            if (skillId > 0 && actionAnimation.IsShow() && !actionAnimation.IsDead && !actionAnimation.IsPlayAttackSkillCamera()) {
                SetTimeout.Clear(HideSkillIconBy);
                skillIconGo.SetActive(true);
            } else {
                skillIconGo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The hide is handed to SetTimeout with 0.1f, not applied at once, and a later ShowSkillIcon
    /// clears it. Passing isClear as false keeps skillId, so the parameterless ShowSkillIcon can
    /// restore the same icon.
    /// </summary>
    public void HideSkillIcon(bool isClear = true) {
        if (skillIconGo != null) {
            SetTimeout.Start(HideSkillIconBy, 0.1f, true);
        }
        if (isClear) {
            skillId = 0;
        }
    }

    private void HideSkillIconBy() {
        skillIconGo.SetActive(false);
    }

    /// <summary>
    /// The name shows only for a selected, living character outside the attack-skill camera;
    /// otherwise it is hidden. The label is built on first use and registered 36 units tall. Its
    /// text comes from heroConfMap when the hero id is there and is not the player's, and from the
    /// model's own name otherwise. The main hero gets the color (1, 230/255, 50/255) with a black
    /// effect color.
    /// </summary>
    public void ShowName() {
        if (!actionAnimation.IsDead && actionAnimation.IsSelected && !actionAnimation.IsPlayAttackSkillCamera()) {
            if (nameContainer == null) {
                nameContainer = Instantiate(Resources.Load("UI/FightName")) as GameObject;
                nameContainer.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                nameContainer.transform.localScale = nameContainerLocalScale;
                var label = nameContainer.GetComponentInChildren<UILabel>();
                TextureLoader.SetUILabel(label);
                if ((SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(
                    actionAnimation.HeroId)) && !Global.IsPlayer(actionAnimation.HeroId)) {
                    label.text = SingletonInstance<ConfigManager>.Instance.heroConfMap[actionAnimation.HeroId].name;
                } else {
                    label.text = actionAnimation.gameObjectModel.Name;
                }
                if (actionAnimation.isMainHero) {
                    label.color = new Color(1, 230 / 255f, 50 / 255f);
                    label.effectColor = Color.black;
                }
                hudOffsetMap.Add(HUDEnum.nameLabel, 36f);
                hudGameObjectMap.Add(HUDEnum.nameLabel, nameContainer.gameObject);
            } else {
                nameContainer.SetActive(true);
            }
        } else {
            HideName();
        }
    }

    public void HideName() {
        if (nameContainer) {
            nameContainer.SetActive(false);
        }
    }

    /// <summary>
    /// Projects a world point to the screen with the main camera, then back into the NGUI camera's
    /// world space. z is set to 0 so that every HUD element lies on the UI plane, and the offsets
    /// are added in those UI units.
    /// </summary>
    private Vector3 WorldToScreenPosition(Vector3 position, float offsetY = 0, float offsetX = 0) {
        var p_image = mainCamera.WorldToScreenPoint(position);
        var position2 = UICamera.mainCamera.ScreenToWorldPoint(p_image);
        position2.z = 0;
        position2.y = position2.y + offsetY;
        position2.x = position2.x + offsetX;
        return position2;
    }

    /// <summary>
    /// Only the first character of the id is tested: '1' or '2' counts as an attribute buff and
    /// gets an up or down arrow.
    /// </summary>
    bool IsAttributeBuff(string id) {
        return id[0] == '1' || id[0] == '2';
    }

    /// <summary>
    /// Hides everything, including the shadow. HideSkillIcon is called with its default, which also
    /// clears the stored skill id.
    /// </summary>
    public void HideHud() {
        HideName();
        HideShadow();
        HideSkillIcon();
        HideBloodBar();
        HideSurpriseLabel();
    }

    /// <summary>
    /// The same as HideHud, but the shadow stays visible.
    /// </summary>
    public void HideHudWithoutShadow() {
        HideSurpriseLabel();
        HideName();
        HideSkillIcon();
        HideBloodBar();
    }

    /// <summary>
    /// The shadow and name are always offered, and ShowName applies its own checks. The skill icon,
    /// bars and surprise label return only for a living character when neither its attack-skill
    /// camera nor the fight's skill camera is playing.
    /// </summary>
    public void ShowHud() {
        ShowShadow();
        ShowName();
        if (!actionAnimation.IsDead && !actionAnimation.IsPlayAttackSkillCamera() && !SingletonInstance<FightManager>.Instance.IsSkillCameraPlaying) {
            ShowSkillIcon();
            ShowBloodBar();
            ShowSurpriseLabel();
        }
    }

    /// <summary>
    /// Only one bubble at a time: calls made while a bubble exists do nothing. The text is a
    /// localized string looked up by key. The bubble is registered 110 units tall, above every
    /// lower HUD type.
    /// </summary>
    public void ShowChat() {
        if (fightChat == null) {
            fightChat = Instantiate(Resources.Load("UI/FightChat", typeof(GameObject))) as GameObject;
            var label = fightChat.transform.Find("Label").GetComponent<UILabel>();
            TextureLoader.SetUILabel(label);
            label.text = LanguageXml.GetLanguage("糟了");
            fightChat.transform.parent = UILayer;
            // The bubble destroys itself after 5 s. Its height entry stays in hudOffsetMap, so a
            // second ShowChat overwrites the existing entries.
            StartCoroutine(DestroyFightChat(5));
            hudOffsetMap[HUDEnum.fightChat] = 110f;
            hudGameObjectMap[HUDEnum.fightChat] = fightChat;
        }
    }

    /// <summary>
    /// Waits the given seconds, destroys the bubble and clears the field, so the next ShowChat can
    /// create a new one.
    /// </summary>
    IEnumerator DestroyFightChat(float time) {
        yield return new WaitForSeconds(time);
        Destroy(fightChat);
        fightChat = null;
    }

    /// <summary>
    /// 隐藏隐藏惊喜奖励的Label
    /// </summary>
    public void HideSurpriseLabel() {
        // The label is destroyed for good, with its timers stopped and FightManager told, once the
        // character is dead or the countdown has run out. Otherwise it is only deactivated, so the
        // parameterless ShowSurpriseLabel can bring it back.
        if (surpriseLabel != null) {
            if (actionAnimation.IsDead || currentContinueTime >= maxContinueTime) {
                SetInterval.Clear(CountDownSurprise);
                SetTimeout.Clear(CountDownNextTween);
                SetTimeout.Clear(HideCountDownTxt);
                Destroy(surpriseLabel);
                surpriseLabel = null;
                SingletonInstance<FightManager>.Instance.CheckAllSurpriseRewardTriggered();
            } else {
                surpriseLabel.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示惊喜奖励的label
    /// </summary>
    public void ShowSurpriseLabel() {
        // Reactivates an existing label only; it creates nothing.
        if (surpriseLabel != null) {
            surpriseLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Turns the label into a flying "+amount" text: it hides the background and icon, prefixes the
    /// count, and tweens it from the head muzzle. The countdown timers are stopped so the label is
    /// not hidden or destroyed mid-flight, and isPlaySurpriseLabel makes IsSurpriseShow report
    /// false.
    /// </summary>
    void PlaySurpriseLabel() {
        if (surpriseLabel != null) {
            surpriseLabel.transform.position = Vector3.zero;
            GameObject bg = surpriseLabel.transform.Find("Bg").gameObject;
            bg.SetActive(false);
            surpriseLabelIcon.gameObject.SetActive(false);
            surpriseLabelNum.text = "+" + surpriseLabelNum.text;

            surpriseLabel.transform.parent = UILayer;
            var attributeFlyAnimation = surpriseLabel.AddComponent<AttributeFlyAnimation>();
            GameObject baseFlag = PrefabPoolManager.Instance.GetGameObject("HpFlag");
            baseFlag.transform.parent = gameObject.transform.parent;
            attributeFlyAnimation.TweenSurprise(headMuzzle.gameObject, surpriseLabel, baseFlag);

            SetInterval.Clear(CountDownSurprise);
            SetTimeout.Clear(CountDownNextTween);
            SetTimeout.Clear(HideCountDownTxt);
            isPlaySurpriseLabel = true;
        }
    }

    /// <summary>
    /// Stores the reward data, then builds the label once. On creation it picks an icon by
    /// itemType, with unknown types using the same icon as type 1, and registers the label 140
    /// units tall. A later call reuses the label and only refreshes the text, color, background and
    /// particle.
    /// </summary>
    public void ShowSurpriseLabel(BattleLuckyRewardInfo battleLuckyRewardInfo) {
        surpriseLabelQuality = battleLuckyRewardInfo.quality;
        maxContinueTime = battleLuckyRewardInfo.remainTime;
        itemType = battleLuckyRewardInfo.itemType;
        itemNum = battleLuckyRewardInfo.itemCount;
        if (surpriseLabel == null) {
            surpriseLabel = Instantiate(Resources.Load("UI/SurpriseLabel", typeof(GameObject))) as GameObject;
            TextureLoader.SetUILabel(surpriseLabel.transform);
            surpriseLabel.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
            surpriseLabel.transform.localScale = surpriseLabelGoLocalScale;
            SetUIDepth(surpriseLabel);
            GameObject tween = surpriseLabel.transform.Find("Tween").gameObject;
            surpriseLabelNum = tween.transform.Find("Num").GetComponent<UILabel>();
            surpriseLabelIcon = tween.transform.Find("Icon").GetComponent<UISprite>();
            GameObject bg = surpriseLabel.transform.Find("Bg").gameObject;
            surpriseLabelBg1 = bg.transform.Find("Bg").gameObject;
            surpriseLabelBg2 = bg.transform.Find("Bg2").gameObject;
            countDownTxt = bg.transform.Find("Time").GetComponent<UILabel>();
            hudOffsetMap.Add(HUDEnum.surpriseLabel, 140f);
            hudGameObjectMap.Add(HUDEnum.surpriseLabel, surpriseLabel);

            switch (itemType) {
                case 1:
                    surpriseLabelIcon.spriteName = "tb";
                    break;
                case 2:
                    surpriseLabelIcon.spriteName = "100003";
                    break;
                case 3:
                    surpriseLabelIcon.spriteName = "410201";
                    break;
                case 4:
                    surpriseLabelIcon.spriteName = "20500";
                    break;
                default:
                    surpriseLabelIcon.spriteName = "tb";
                    break;
            }
        }

        // The highest quality gets a particle, created once, and the second background. Any other
        // quality destroys that particle and uses the first background.
        if (battleLuckyRewardInfo.isHighestQuality) {
            if (highQualityParticle == null) {
                highQualityParticle = NguiParticle.GetParticle(10001234);
                highQualityParticle.transform.parent = surpriseLabel.transform;
                highQualityParticle.transform.position = Vector3.zero;
            }
            surpriseLabelBg1.SetActive(false);
            surpriseLabelBg2.SetActive(true);
        } else {
            Destroy(highQualityParticle);
            highQualityParticle = null;
            surpriseLabelBg1.SetActive(true);
            surpriseLabelBg2.SetActive(false);
        }
        countDownTxt.text = maxContinueTime + LanguageXml.GetLanguage("秒");
        surpriseLabelNum.text = battleLuckyRewardInfo.itemCount.ToString();
        surpriseLabelNum.color = QualityColor.GetColorText(surpriseLabelQuality);

        // The label is created even while the character is dead or in its skill camera, but it
        // stays hidden in those states.
        if (!actionAnimation.IsDead && !actionAnimation.IsPlayAttackSkillCamera()) {
            surpriseLabel.gameObject.SetActive(true);
        } else {
            surpriseLabel.gameObject.SetActive(false);
        }
        // The one-second countdown and the click-to-claim handler are both armed on every call.
        SetInterval.Start(CountDownSurprise, 1f, false);
        UIEventListener.Get(surpriseLabel).onClick = GetSurpriseReward;
    }

    /// <summary>
    /// Removing the click handler first makes each label claimable only once. The burst particle is
    /// chosen by itemType, with unknown types falling back to the type 1 particle. FightManager
    /// receives the character index plus one, so index 0 is reported as 1.
    /// </summary>
    void GetSurpriseReward(GameObject go) {
        if (surpriseLabel != null) {
            UIEventListener.Get(surpriseLabel).onClick = null;
            PlaySurpriseLabel();

            int particleId = 0;
            switch (itemType) {
                case 1:
                    particleId = 10001229;
                    break;
                case 2:
                    particleId = 10001230;
                    break;
                case 3:
                    particleId = 10001231;
                    break;
                case 4:
                    particleId = 10001232;
                    break;
                default:
                    particleId = 10001229;
                    break;
            }
            NguiParticle particle = NguiParticle.GetParticle(particleId);
            particle.transform.parent = surpriseLabel.transform.parent;
            particle.transform.localPosition = surpriseLabel.transform.localPosition;

            Destroy(highQualityParticle);
            highQualityParticle = null;
            SingletonInstance<FightManager>.Instance.ClickSurpriseReward(actionAnimation.index + 1, itemType, itemNum);
        }
    }

    /// <summary>
    /// Each tick adds one second. For example, with a remainTime of 10, the third tick shows 7 and
    /// pulses the text from scale 1 to 1.8, and CountDownNextTween shrinks it back 0.4 s later. On
    /// the tick that reaches remainTime, an end particle plays and HideSurpriseLabel destroys the
    /// label, because the elapsed-time condition now holds.
    /// </summary>
    void CountDownSurprise() {
        if (countDownTxt != null && surpriseLabel != null) {
            countDownTxt.gameObject.SetActive(true);
            currentContinueTime++;
            if (currentContinueTime >= maxContinueTime) {
                NguiParticle particle = NguiParticle.GetParticle(10001233);
                particle.transform.parent = surpriseLabel.transform.parent;
                particle.transform.localPosition = surpriseLabel.transform.localPosition;
                HideSurpriseLabel();
            } else {
                countDownTxt.text = (maxContinueTime - currentContinueTime) + LanguageXml.GetLanguage("秒");
                float origScale = 1.0f;
                TweenScale.Begin(countDownTxt.gameObject, 0, new Vector3(origScale, origScale, 1));
                float scaleF = 1.8f;
                TweenScale.Begin(countDownTxt.gameObject, 0.1f, new Vector3(scaleF, scaleF, 1));
                SetTimeout.Start(CountDownNextTween, 0.4f, false);
            }
        }
    }

    /// <summary>
    /// Returns the countdown text to scale 1 and then hides it 0.1 s later. The next
    /// CountDownSurprise tick shows it again.
    /// </summary>
    void CountDownNextTween() {
        float origScale = 1.0f;
        TweenScale.Begin(countDownTxt.gameObject, 0.1f, new Vector3(origScale, origScale, 1));
        SetTimeout.Start(HideCountDownTxt, 0.1f, false);
    }

    void HideCountDownTxt() {
        if (countDownTxt != null) {
            countDownTxt.gameObject.SetActive(false);
        }
    }
}
