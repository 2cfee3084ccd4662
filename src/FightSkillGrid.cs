/*
 * Drives one unique-skill button in battle. Assigning BattleUniqueSkillInfo shows or hides the
 * button, reloads config and icons when the skill changes, and copies cooldown, death and block
 * state. The CurrentChakela, LeftCdCount, IsBlock and IsDead setters refresh through
 * UpdateSelectable, which picks the overlay sprites and sets IsEnable. A click goes to
 * FightManager.ClickUniqueSkill and locks the button for that round. Guides are GuideInfo
 * components on the Guide child, and their data flag tracks IsEnable.
 */
using System;
using UnityEngine;

public class FightSkillGrid : MonoBehaviour
{
	/// <summary>
	/// Must be set before Awake. In scale mode the skill icon, name label and ready particles are
	/// never looked up or created, so those fields stay null.
	/// </summary>
	public bool isScaleMode;

	private BattleUniqueSkillInfo _battleUniqueSkillInfo;

	private UILabel chakelaTxt;

	private UILabel leftCdTxt;

	private SkillConf skillConf;

	private UITexture roleHead;

	private GameObject disableSprite;

	private GameObject blockSprite;

	private GameObject deadSprite;

	private GameObject container;

	private bool isDead;

	private bool isBlock;

	private bool isDisable;

	private bool isEnable;

	private UILabel nameTxt;

	private int currentChakela;

	private UITexture skillIcon;

	private GameObject selectAnimation;

	private GameObject tipAnimation;

	/// <summary>
	/// Stays -1 until skill info is assigned; SetLeftCdTxt leaves the label alone for negative
	/// values.
	/// </summary>
	private int leftCdCount = -1;

	private NguiParticle skillReadyTipParticle;

	private NguiParticle skillReadyParticle;

	/// <summary>
	/// Round in which this skill was last clicked; -1 means not cast. UpdateSelectable keeps the
	/// button disabled while the battle round has not passed it.
	/// </summary>
	private int currentCastSkillRound = -1;

	private GameObject guideGo;

	private int skillID;

	private bool isPlayAnimation;

	/// <summary>
	/// Set when the add-HP guide event fires, and read by the fubenID 11003 guide checks.
	/// </summary>
	private bool isAddHp;

	private Vector3 TweenScaleTo = new Vector3(1.2f, 1.2f, 1f);

	private Vector3 TweenScaleBack = new Vector3(1f, 1f, 1f);

	public void Awake()
	{
		this.container = base.transform.Find("Container").gameObject;
		this.selectAnimation = this.container.transform.Find("SelectAnimation").gameObject;
		this.tipAnimation = this.container.transform.Find("TipAnimation").gameObject;
		this.chakelaTxt = this.container.transform.Find("UILabel_6").gameObject.GetComponent<UILabel>();
		this.leftCdTxt = this.container.transform.Find("UILabel_7").gameObject.GetComponent<UILabel>();
		this.blockSprite = this.container.transform.Find("Block").gameObject;
		this.deadSprite = this.container.transform.Find("Dead").gameObject;
		this.disableSprite = this.container.transform.Find("Disable").gameObject;
		this.roleHead = this.container.transform.Find("HeadIcon").gameObject.GetComponent<UITexture>();
		if (!this.isScaleMode)
		{
			this.skillIcon = this.container.transform.Find("SkillIcon").gameObject.GetComponent<UITexture>();
			this.nameTxt = this.container.transform.Find("Name").GetComponent<UILabel>();
		}
		this.guideGo = base.transform.Find("Guide").gameObject;
		FightManager.AddEventListener("ADD_HP_GUIDE", new Action<BaseEvent>(this.OnAddHpGuide));
	}

	private void OnDestroy()
	{
		FightManager.RemoveEventListener("ADD_HP_GUIDE", new Action<BaseEvent>(this.OnAddHpGuide));
	}

	private void OnAddHpGuide(BaseEvent be)
	{
		// Unsubscribes, so only the first event is handled.
		this.OnDestroy();
		this.isAddHp = true;
	}

	public bool IsEnable
	{
		get
		{
			return this.isEnable;
		}
		set
		{
			this.isEnable = value;
			// Enabling scales the container to 1.2 over 0.1 seconds and shows both highlight
			// animations. Disabling reverses this and resets the chakra label colour to white.
			if (!this.isEnable)
			{
				TweenScale.Begin(this.container, 0.1f, this.TweenScaleBack);
				this.selectAnimation.SetActive(false);
				this.tipAnimation.SetActive(false);
				this.chakelaTxt.color = Color.white;
			}
			else
			{
				TweenScale.Begin(this.container, 0.1f, this.TweenScaleTo);
				this.tipAnimation.SetActive(true);
				this.selectAnimation.SetActive(true);
			}
		}
	}

	public bool IsDisable
	{
		get
		{
			return this.isDisable;
		}
		set
		{
			this.isDisable = value;
			// While the object is inactive only the flag is stored. UpdateSelectable reapplies it
			// to the sprite when the button becomes usable.
			if (base.gameObject.activeSelf)
			{
				this.disableSprite.SetActive(this.isDisable);
			}
		}
	}

	public void CheckAddOrRemoveGuide(bool isPlayAnimation)
	{
		this.isPlayAnimation = isPlayAnimation;
		int guideId = 0;
		// Picks the guide id from fubenID and the hero id. Any combination not listed gives 0,
		// which only removes the current guide.
		if (isPlayAnimation)
		{
			if (BattleAIManager.fubenID == 11002)
			{
				if (this._battleUniqueSkillInfo.HeroInfo.HeroID == 1002)
				{
					guideId = 30001;
				}
			}
			else if (BattleAIManager.fubenID == 11003)
			{
				if (this._battleUniqueSkillInfo.HeroInfo.HeroID == 1024)
				{
					guideId = 30010;
				}
			}
			else if (this._battleUniqueSkillInfo.HeroInfo.HeroID == 1001 && BattleAIManager.fubenID == 10003)
			{
				guideId = 30002;
			}
			else if (BattleAIManager.fubenID == 11001 || BattleAIManager.fubenID == 10005 || BattleAIManager.fubenID == 11005)
			{
				if (this._battleUniqueSkillInfo.HeroInfo.HeroID == Global.ActorHeroID)
				{
					guideId = 30003;
				}
				else if (this._battleUniqueSkillInfo.HeroInfo.HeroID == 1002)
				{
					guideId = 30001;
				}
			}
		}
		else
		{
			guideId = 0;
		}
		GuideInfo guideInfo = null;
		int id = guideId;
		switch (id)
		{
		case 30001:
		case 30002:
		case 30003:
		case 30010:
			this.RemoveGuide();
			// Removes any previous guide before adding the new one. Data holds the current
			// IsEnable as a boxed bool, which UpdateSelectable keeps refreshing.
			guideInfo = this.guideGo.AddComponent<GuideInfo>();
			guideInfo.id = guideId;
			guideInfo.transform = base.transform;
			guideInfo.isClick = false;
			guideInfo.data = this.IsEnable;
			break;
		default:
			this.RemoveGuide();
			break;
		}
	}

	private void RemoveGuide()
	{
		GuideInfo existingGuide = this.guideGo.GetComponent<GuideInfo>();
		UnityEngine.Object.Destroy(existingGuide);
	}

	public void SkipGuide(int id)
	{
		this.RemoveGuide();
		GuideInfo guideInfo = this.guideGo.AddComponent<GuideInfo>();
		guideInfo.id = id;
		guideInfo.transform = base.transform;
		guideInfo.isClick = true;
	}

	public int CurrentChakela
	{
		get
		{
			return this.currentChakela;
		}
		set
		{
			// These setters skip UpdateSelectable when the value is unchanged.
			if (this.currentChakela != value)
			{
				this.currentChakela = value;
				this.UpdateSelectable();
			}
		}
	}

	public int LeftCdCount
	{
		get
		{
			return this.leftCdCount;
		}
		set
		{
			if (this.leftCdCount != value)
			{
				Debug.Log("leftCdCount value-------------" + value);
				this.leftCdCount = value;
				this.UpdateSelectable();
			}
		}
	}

	public bool IsBlock
	{
		get
		{
			return this.isBlock;
		}
		set
		{
			if (this.isBlock != value)
			{
				this.isBlock = value;
				this.UpdateSelectable();
			}
		}
	}

	public bool IsDead
	{
		get
		{
			return this.isDead;
		}
		set
		{
			if (this.isDead != value)
			{
				this.isDead = value;
				this.UpdateSelectable();
			}
		}
	}

	private bool IsShowAddHpGuide
	{
		get
		{
			bool result;
			// Always true outside fubenID 11003. Inside it, hero 1024 qualifies at or below 70%
			// blood (total 1000, current 700 gives true), and other heroes wait for the add-HP
			// event.
			if (BattleAIManager.fubenID == 11003)
			{
				if (this._battleUniqueSkillInfo.HeroInfo.HeroID == 1024)
				{
					result = (this._battleUniqueSkillInfo.HeroInfo.BloodCurrent <= this._battleUniqueSkillInfo.HeroInfo.BloodTotal * 0.7f);
				}
				else
				{
					result = this.isAddHp;
				}
			}
			else
			{
				result = true;
			}
			return result;
		}
	}

	private bool IsCanotClickSkill
	{
		get
		{
			// Restricts only in fubenID 11003 while the button is not enabled. After the add-HP
			// event, hero 1024 is blocked unless its guide exists with data true. Before the
			// event, hero 1024 is blocked above 70% blood and other heroes above 30%.
			if (BattleAIManager.fubenID == 11003 && !this.IsEnable)
			{
				if (this.isAddHp)
				{
					if (this._battleUniqueSkillInfo.HeroInfo.HeroID == 1024)
					{
						GuideInfo existingGuide = this.guideGo.GetComponent<GuideInfo>();
						if (existingGuide == null)
						{
							return true;
						}
						if (!(bool)existingGuide.data)
						{
							return true;
						}
					}
				}
				else if (this._battleUniqueSkillInfo.HeroInfo.HeroID == 1024)
				{
					if (this._battleUniqueSkillInfo.HeroInfo.BloodCurrent > this._battleUniqueSkillInfo.HeroInfo.BloodTotal * 0.7f)
					{
						return true;
					}
				}
				else if (this._battleUniqueSkillInfo.HeroInfo.BloodCurrent > this._battleUniqueSkillInfo.HeroInfo.BloodTotal * 0.3f)
				{
					return true;
				}
			}
			return false;
		}
	}

	public BattleUniqueSkillInfo BattleUniqueSkillInfo
	{
		get
		{
			return this._battleUniqueSkillInfo;
		}
		set
		{
			this._battleUniqueSkillInfo = value;
			// Null hides the button and leaves the rest of the state as it was.
			if (this._battleUniqueSkillInfo == null)
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				base.gameObject.SetActive(true);
				// Config, icons and particles reload only on first assignment or a skill change,
				// which also clears the cast-round lock.
				if (this.skillConf == null || this.skillID != this._battleUniqueSkillInfo.UniqueSkillID)
				{
					this.skillID = this._battleUniqueSkillInfo.UniqueSkillID;
					this.currentCastSkillRound = -1;
					this.UpdateView();
				}
				// Writes the fields directly rather than through their setters, so
				// UpdateSelectable runs once after all of them.
				this.leftCdCount = this._battleUniqueSkillInfo.UniqueSkillColdTime;
				// Looks up the hero's action by Index minus one and TeamID. If none is found, the
				// dead and block flags keep their previous values.
				ActionAnimation action = SingletonInstance<FightManager>.Instance.BattleScene.GetAction(this._battleUniqueSkillInfo.HeroInfo.Index - 1, this._battleUniqueSkillInfo.HeroInfo.TeamID);
				if (action != null)
				{
					this.isDead = action.IsDead;
					this.isBlock = action.IsBlock();
				}
				this.UpdateSelectable();
				if (!this.isScaleMode)
				{
					// The name comes from the hero config, except for player heroes and NPCs,
					// which use the name in the hero info.
					if (SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(this._battleUniqueSkillInfo.HeroInfo.HeroID) && !Global.IsPlayer(this._battleUniqueSkillInfo.HeroInfo.HeroID))
					{
						this.nameTxt.text = SingletonInstance<ConfigManager>.Instance.heroConfMap[this._battleUniqueSkillInfo.HeroInfo.HeroID].name;
					}
					else
					{
						this.nameTxt.text = this._battleUniqueSkillInfo.HeroInfo.Name;
					}
					this.nameTxt.color = new Color(1f, 0.9019608f, 0.19607843f);
					this.nameTxt.effectColor = Color.black;
				}
			}
		}
	}

	private void UpdateSelectable()
	{
		// Nothing is shown until UpdateView has loaded skillConf.
		if (this.skillConf == null)
		{
			return;
		}
		// Checks states in priority order: dead, then blocked, then unaffordable, on cooldown or
		// already cast this round, else enabled.
		if (this.isDead)
		{
			this.leftCdTxt.gameObject.SetActive(false);
			this.blockSprite.SetActive(false);
			this.deadSprite.SetActive(true);
			this.disableSprite.SetActive(true);
			this.IsEnable = false;
			this.SetLeftCdTxt();
		}
		else if (this.isBlock)
		{
			this.leftCdTxt.gameObject.SetActive(false);
			this.blockSprite.SetActive(true);
			this.deadSprite.SetActive(false);
			this.disableSprite.SetActive(true);
			this.IsEnable = false;
			this.SetLeftCdTxt();
		}
		else if (this.skillConf.CostChakra > this.currentChakela || this.leftCdCount > 0 || this.currentCastSkillRound >= SingletonInstance<FightManager>.Instance.battleActionInfo.Round)
		{
			this.blockSprite.SetActive(false);
			this.deadSprite.SetActive(false);
			this.disableSprite.SetActive(true);
			this.IsEnable = false;
			// Sets the colour after IsEnable, because IsEnable's false branch resets it to white.
			if (this.skillConf.CostChakra > this.currentChakela)
			{
				this.chakelaTxt.color = new Color(1f, 0f, 0f, 1f);
			}
			else
			{
				this.chakelaTxt.color = Color.white;
			}
			this.SetLeftCdTxt();
		}
		else
		{
			this.leftCdTxt.gameObject.SetActive(false);
			this.disableSprite.SetActive(this.IsDisable);
			this.leftCdTxt.gameObject.SetActive(false);
			this.blockSprite.SetActive(false);
			this.deadSprite.SetActive(false);
			this.chakelaTxt.color = Color.white;
			this.IsEnable = true;
		}
		// Keeps an attached guide's data in step with the new IsEnable.
		GuideInfo existingGuide = this.guideGo.GetComponent<GuideInfo>();
		if (existingGuide != null)
		{
			existingGuide.data = this.IsEnable;
		}
	}

	private void SetLeftCdTxt()
	{
		// Zero hides the cooldown label. A positive count shows it and rewrites the text only when
		// it changed; negative values change nothing.
		if (this.leftCdCount == 0)
		{
			this.leftCdTxt.gameObject.SetActive(false);
		}
		else if (this.leftCdCount > 0 && this.leftCdTxt.text != this.leftCdCount.ToString())
		{
			this.leftCdTxt.gameObject.SetActive(true);
			this.leftCdTxt.text = this.leftCdCount.ToString();
		}
	}

	private void OnClickSkill(GameObject go)
	{
		if (!base.gameObject.activeSelf)
		{
			return;
		}
		// Ignores the click unless IsSelectable holds at click time.
		if (this.IsSelectable())
		{
			GuideInfo existingGuide = this.guideGo.GetComponent<GuideInfo>();
			if (existingGuide != null)
			{
				existingGuide.isClick = true;
			}
			SingletonInstance<FightManager>.Instance.ClickUniqueSkill(this._battleUniqueSkillInfo.HeroInfo.Index);
			// Stored so later UpdateSelectable calls keep the button disabled for the rest of this
			// round.
			this.currentCastSkillRound = SingletonInstance<FightManager>.Instance.battleActionInfo.Round;
		}
	}

	public bool IsSelectable()
	{
		bool result;
		// Also refuses when IsDisable is set or the battle has ended. It reads skillConf, so
		// UpdateView must have run first.
		if (this.isDisable || this.isBlock || this.isDead || this.leftCdCount > 0 || this.skillConf.CostChakra > this.currentChakela || SingletonInstance<FightManager>.Instance.IsBattleEnd)
		{
			result = false;
		}
		else if (SingletonInstance<FightManager>.Instance.IsBattleEndBy())
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	private void UpdateView()
	{
		// Resets the overlays and shows the chakra cost; selection state is set afterwards by
		// UpdateSelectable.
		this.skillConf = SingletonInstance<ConfigManager>.Instance.skillMap[this._battleUniqueSkillInfo.UniqueSkillID];
		this.blockSprite.SetActive(false);
		this.deadSprite.SetActive(false);
		this.disableSprite.SetActive(false);
		this.chakelaTxt.text = this.skillConf.CostChakra.ToString();
		int actionResId = 0;
		// Takes the head icon from the hero config's actionResId, or from the NPC config's
		// actionId for non-heroes.
		if (SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(this._battleUniqueSkillInfo.HeroInfo.HeroID))
		{
			HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[this._battleUniqueSkillInfo.HeroInfo.HeroID];
			actionResId = heroConf.actionResId;
		}
		else
		{
			NpcConf npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[this._battleUniqueSkillInfo.HeroInfo.HeroID];
			actionResId = npcConf.actionId;
		}
		// Textures arrive through callbacks, so the icons may appear after this method returns.
		TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(actionResId), delegate(Texture2D texture)
		{
			this.roleHead.mainTexture = texture;
		});
		if (!this.isScaleMode)
		{
			TextureLoader.Load(AssetUtil.GetSkillIconUrl(this.skillConf.IconId), delegate(Texture2D texture)
			{
				this.skillIcon.mainTexture = texture;
			});
		}
		// Ready particles are created once and reused across skill changes. They are never created
		// on LOW quality or in scale mode.
		if (SingletonInstance<SettingManager>.Instance.GameQuality != GameQualityType.LOW && !this.isScaleMode)
		{
			if (this.skillReadyTipParticle == null)
			{
				this.skillReadyTipParticle = NguiParticle.GetParticle("10001112", null, null);
				this.skillReadyTipParticle.transform.parent = this.tipAnimation.transform;
				this.skillReadyTipParticle.transform.localPosition = Vector3.zero;
				this.skillReadyTipParticle.transform.localScale = Vector3.one;
			}
			if (this.skillReadyParticle == null)
			{
				this.skillReadyParticle = NguiParticle.GetParticle("10001165", null, null);
				this.skillReadyParticle.transform.parent = this.selectAnimation.transform;
				this.skillReadyParticle.transform.localPosition = Vector3.zero;
				this.skillReadyParticle.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
		// Assigning onClick replaces any earlier handler instead of adding another.
		UIEventListener.Get(this.container).onClick = new UIEventListener.VoidDelegate(this.OnClickSkill);
		// A zero duration snaps the container straight back to normal scale.
		TweenScale.Begin(this.container, 0f, this.TweenScaleBack);
		this.selectAnimation.SetActive(false);
		this.tipAnimation.SetActive(false);
		this.chakelaTxt.color = Color.white;
	}
}
