/*
 * A target-selection cell in the fight UI that shows one hero's portrait and name, with overlays
 * for disabled, blocked and dead. Awake finds the child objects by name and hooks up the
 * background click. Assigning BattleHeroInfo hides or shows the cell, reloads the portrait and
 * name when the hero changes, and syncs the dead and blocked states from the hero's
 * ActionAnimation. Clicking an enabled cell asks FightManager to select that hero. Select and
 * CancelSelect swap the highlighted background and start or stop a repeating pulse driven by
 * timeouts.
 */
using UnityEngine;

public class FightTargetGrid : MonoBehaviour
{
    private BattleHeroInfo _battleHeroInfo;
    private GameObject selectBg;
    private GameObject bg;
    private GameObject disableSprite;
    private GameObject deadSprite;
    private GameObject blockSprite;
    private UITexture roleHead;
    private bool isDead = false;
    private bool isBlock = false;
    private bool isDisable = false;
    private GuideInfo guideInfo;
    private UILabel nameTxt;
    private int actionResId;
    private int heroId;
    private TweenScale tweenScale;
    private bool isAdd30003GuideInfo = false;
    private GuideInfo guideInfo30003;
    /// <summary>
    /// Peak scale of the selection pulse.
    /// </summary>
    private Vector3 TweenScaleTo = new Vector3(1.1f,1.1f,1);

    public bool IsAdd30003GuideInfo
    {
        get
        {
            return isAdd30003GuideInfo;
        }
        // The first time this is set to true, it adds a non-clicked GuideInfo with id 30004;
        // setting it to false later leaves that component in place.
        set
        {
            isAdd30003GuideInfo = value;
            if (isAdd30003GuideInfo && guideInfo30003 == null)
            {
                guideInfo30003 = gameObject.AddComponent<GuideInfo>();
                guideInfo30003.id = 30004;
                guideInfo30003.transform = transform;
                guideInfo30003.isClick = false;
            }
        }
    }

    public bool IsDisable
    {
        get
        {
            return isDisable;
        }
        // The overlay is only updated while the cell is active.
        set
        {
            isDisable = value;
            if (gameObject.activeSelf && disableSprite != null)
            {
                disableSprite.SetActive(isDisable);
            }
        }
    }
    
    public bool IsBlock
    {
        get
        {
            return isBlock;
        }
        // The overlays are refreshed only when the value actually changes.
        set
        {
            if (isBlock != value)
            {
                isBlock = value;
                UpdateSelectable();
            }
        }
    }

    public bool IsDead
    {
        get
        {
            return isDead;
        }
        set
        {
            if (isDead != value)
            {
                isDead = value;
                UpdateSelectable();
            }
        }
    }

    /// <summary>
    /// Dead takes priority over blocked, and the disabled overlay is hidden whenever either state
    /// is set.
    /// </summary>
    private void UpdateSelectable()
    {
        if (isDead || isBlock)
        {
            if (isDead)
            {
                blockSprite.SetActive(false);
                deadSprite.SetActive(true);
            }
            else if (isBlock)
            {
                blockSprite.SetActive(true);
                deadSprite.SetActive(false);
            }
            disableSprite.SetActive(false);
        }
        else
        {
            disableSprite.SetActive(false);
            blockSprite.SetActive(false);
            deadSprite.SetActive(false);
        }
    }

    public BattleHeroInfo BattleHeroInfo
    {
        get
        {
            return _battleHeroInfo;
        }
        // Null hides the cell. Reassigning the same hero skips the reload, and only the dead and
        // blocked states are resynced.
        set
        {
            _battleHeroInfo = value;
            if (_battleHeroInfo == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                if (heroId != _battleHeroInfo.HeroID)
                {
                    heroId = _battleHeroInfo.HeroID;
                    if (SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(_battleHeroInfo.HeroID))
                    {
                        HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[_battleHeroInfo.HeroID];
                        actionResId = heroConf.actionResId;

                        if (Global.IsPlayer(_battleHeroInfo.HeroID))
                        {
                            nameTxt.text = _battleHeroInfo.Name;
                        }
                        else {
                            nameTxt.text = heroConf.name;
                        }
                    }
                    else
                    {
                        NpcConf npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[_battleHeroInfo.HeroID];
                        actionResId = npcConf.actionId;
                        nameTxt.text = _battleHeroInfo.Name;
                    }
                    LoadIcon(roleHead, actionResId);
                    // The backing fields are reset directly, without UpdateSelectable, so the
                    // IsDead and IsBlock sets below count as changes and redraw the overlays.
                    isDisable = false;
                    isBlock = false;
                    isDead = false;
                    bg.SetActive(true);
                    blockSprite.SetActive(false);
                    deadSprite.SetActive(false);
                    disableSprite.SetActive(false);
                    selectBg.SetActive(false);
                    StopTweenScale();
                }
                // The hero's 1-based Index is turned into the 0-based slot that GetAction expects.
                ActionAnimation action = SingletonInstance<FightManager>.Instance.BattleScene.GetAction(_battleHeroInfo.Index - 1, _battleHeroInfo.TeamID);
                if (action != null)
                {
                    IsDead = action.IsDead;
                    IsBlock = action.IsBlock();
                }
            }
        }
    }
    
    /// <summary>
    /// Disabled cells ignore clicks; otherwise both guide components are marked clicked before the
    /// selection is sent.
    /// </summary>
    void OnSelectTarget(GameObject go)
    {
        if (!IsDisable)
        {
            if (guideInfo)
            {
                guideInfo.isClick = true;
            }
            if (guideInfo30003)
            {
                guideInfo30003.isClick = true;
            }
            SingletonInstance<FightManager>.Instance.SelectTarget(_battleHeroInfo.Index - 1, _battleHeroInfo.TeamID);
        }
    }

    public void CancelSelect() {
        selectBg.SetActive(false);
        bg.SetActive(true);
        StopTweenScale();
    }

    public void Select()
    {
        if (gameObject.activeSelf)
        {
            selectBg.SetActive(true);
            bg.SetActive(false);
            StartTweenScale();
        }
    }

    /// <summary>
    /// Grows to 1.1 over 0.2 s, then StartTweenScaleBack shrinks back to 1 over 0.5 s and schedules
    /// this again, giving a 0.7 s loop.
    /// </summary>
    void StartTweenScale()
    {
        tweenScale = TweenScale.Begin(selectBg, 0.2f, TweenScaleTo);
        SetTimeout.Start(StartTweenScaleBack, 0.2f, true);
    }

    void StartTweenScaleBack()
    {
        tweenScale = TweenScale.Begin(selectBg, 0.5f, Vector3.one);
        SetTimeout.Start(StartTweenScale, 0.5f, true);
    }

    /// <summary>
    /// Removes the tween component and both pending timeouts, then resets the scale so a stopped
    /// pulse does not leave the background enlarged.
    /// </summary>
    void StopTweenScale() {
        if (tweenScale) {
            Destroy(tweenScale);
            tweenScale = null;
        }
        SetTimeout.Clear(StartTweenScale);
        SetTimeout.Clear(StartTweenScaleBack);
        selectBg.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Clears the pulse timeouts so they do not fire on a destroyed object.
    /// </summary>
    public void OnDestroy() {
        SetTimeout.Clear(StartTweenScale);
        SetTimeout.Clear(StartTweenScaleBack);
    }

    private void LoadIcon(UITexture tex, int resID)
    {
        TextureLoader.Load(AssetUtil.GetHeroFightIconUrl(resID), (Texture2D texture) =>
        {
            tex.mainTexture = texture;
        });
    }

    /// <summary>
    /// Overlays and the selection background start hidden; the name uses a fixed yellow colour with
    /// a black outline effect.
    /// </summary>
    public void Awake() {
        selectBg = gameObject.transform.Find("SelectBg").gameObject;
        bg = gameObject.transform.Find("Bg").gameObject;
        nameTxt = gameObject.transform.Find("Name").GetComponent<UILabel>();
        nameTxt.color = new Color(1f, 0.9019608f, 0.19607843f);
        nameTxt.effectColor = Color.black;
        UIEventListener.Get(bg).onClick = OnSelectTarget;
        disableSprite = gameObject.transform.Find("Disable").gameObject;
        roleHead = gameObject.transform.Find("RoleHead").GetComponent<UITexture>();
        blockSprite = gameObject.transform.Find("Block").gameObject;
        deadSprite = gameObject.transform.Find("Dead").gameObject;
        blockSprite.SetActive(false);
        deadSprite.SetActive(false);
        disableSprite.SetActive(false);
        selectBg.SetActive(false);
    }
}
