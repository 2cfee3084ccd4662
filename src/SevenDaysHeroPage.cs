/*
 * Lets the player pick one of four heroes listed in the seven-days event config and claim it once.
 * The constructor wires the click handlers, builds five skill slots and four hero portraits, then
 * starts a hero-list refresh that chains into a hero-part item refresh. Portraits load one at a
 * time: LoadHeroTexture requests the slot at loadIndex, and its callback fills that slot, advances
 * loadIndex and requests the next, so at most one load is pending and url names it. Loading slot 0
 * selects it through ShowHeroInfo, which sets index and heroConf. ReqGetHero needs heroConf,
 * records isHavaHero for UpdateHeroState, and sends the choice only after the player confirms.
 */
using ProtoMsg;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SevenDaysHeroPage
{
    /// <summary>
    /// Number of skill grids built. ShowHeroInfo shows at most this many skills and ignores any
    /// beyond it.
    /// </summary>
    private const int TOTAL_SKILL_COUNT = 5;

    /// <summary>
    /// Number of portrait slots. "panel/heroTexture0" to "panel/heroTexture3" must exist, and
    /// HeroIdList must hold at least this many ids, because LoadHeroTexture indexes it by loadIndex
    /// up to 3.
    /// </summary>
    private const int TOTAL_HERO_COUNT = 4;

    /// <summary>
    /// Chip count shown both in the confirm prompt and in the result popup when the chosen hero is
    /// already owned.
    /// </summary>
    private const int MAX_HERO_PART_ITEM_COUNT = 20;

    private GameObject gameObject;

    private GameObject getBtn;

    private UILabel infoTxt;

    private UILabel stateTxt;

    private List<UITexture> heroTextureList;

    private List<BoxCollider> textureBCList;

    private List<SkillGrid> skillList;

    private HeroConf heroConf;

    /// <summary>
    /// Selected portrait slot. It is -1 until ShowHeroInfo first runs, and the claim request sends
    /// it as index+1.
    /// </summary>
    private int index;

    /// <summary>
    /// Next portrait slot to load, from 0 to TOTAL_HERO_COUNT. Once it reaches 4, Show starts no
    /// further loads.
    /// </summary>
    private int loadIndex;

    /// <summary>
    /// Set by ReqGetHero when the prompt opens and read later by UpdateHeroState to choose between
    /// the chip popup and the hero popup.
    /// </summary>
    private bool isHavaHero;

    /// <summary>
    /// Selection effect. It is created on first use and then reparented to whichever portrait is
    /// selected.
    /// </summary>
    private NguiParticle selectNP;

    /// <summary>
    /// URL of the latest texture request. It is the key CancelLoad needs to drop that pending
    /// callback.
    /// </summary>
    private string url;

    public SevenDaysHeroPage(Transform transform)
    {
        this.gameObject = transform.gameObject;
        this.infoTxt = transform.Find("infoTxt").gameObject.GetComponent<UILabel>();
        this.stateTxt = transform.Find("getBtn/stateTxt").gameObject.GetComponent<UILabel>();
        this.getBtn = transform.Find("getBtn").gameObject;
        UIEventListener.Get(this.getBtn).onClick = new UIEventListener.VoidDelegate(this.ReqGetHero);
        this.skillList = new List<SkillGrid>();
        for (int i = 0; i < TOTAL_SKILL_COUNT; i++)
        {
            SkillGrid skillGrid = SkillGrid.GetSkillGrid();
            skillGrid.transform.parent = transform;
            skillGrid.transform.localScale *= 0.9f;
            // Slots sit 150 apart from x = -128, so the five grids land at -128, 22, 172, 322 and
            // 472.
            skillGrid.transform.localPosition = new Vector3(-128 + 150 * i, -344f, 0f);
            skillGrid.gameObject.SetActive(false);
            this.skillList.Add(skillGrid);
            NguiUtil.BringToTop(this.gameObject, skillGrid.gameObject);
            UIEventListener.Get(skillGrid.gameObject).onClick = new UIEventListener.VoidDelegate(this.ShowSkillInfo);
        }
        this.heroTextureList = new List<UITexture>();
        this.textureBCList = new List<BoxCollider>();
        for (int i = 0; i < TOTAL_HERO_COUNT; i++)
        {
            GameObject gameObject = transform.Find("panel/heroTexture" + i).gameObject;
            // Renaming the object to its slot number lets ShowHeroInfo recover the slot with
            // int.Parse(go.name).
            gameObject.name = i.ToString();
            UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(this.ShowHeroInfo);
            this.textureBCList.Add(gameObject.GetComponent<BoxCollider>());
            this.heroTextureList.Add(gameObject.GetComponent<UITexture>());
        }
        this.index = -1;
        this.loadIndex = 0;
        this.url = string.Empty;
        // OnUpdateHeroList removes this listener, so it reacts to one update only.
        HeroManager.AddEventListener("update", OnUpdateHeroList);
        HeroManager.UpdateList();
        this.Hide();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        // Status 1 shows the claim label, and status 2 shows the claimed label and greys the
        // button with its collider off. Any other value leaves the label unchanged.
        if (SevenDaysActiveProxy.Instance.SevenDaysInfo.hero_status == 1)
        {
            stateTxt.text = LanguageXml.GetLanguage("领取");
        }
        else if (SevenDaysActiveProxy.Instance.SevenDaysInfo.hero_status == 2)
        {
            stateTxt.text = LanguageXml.GetLanguage("已领取");
            NguiUtil.SetGreyAndBoxCollider(this.getBtn, true);
        }
        // Loading resumes from loadIndex while slots remain unfilled; any pending load is cancelled
        // first so the chain never runs twice.
        if (this.loadIndex < TOTAL_HERO_COUNT)
        {
            TextureLoader.CancelLoad(this.url, LoadHeroTextureComplete);
            LoadHeroTexture();
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        // Cancels the load still in flight. After a cancel, loadIndex stays where it stopped, and
        // Show continues from there.
        TextureLoader.CancelLoad(this.url,LoadHeroTextureComplete);
    }

    /// <summary>
    /// Called once the claim has gone through. It locks the button and shows 20 chips if the hero
    /// was owned when the prompt opened, otherwise the hero x1.
    /// </summary>
    public void UpdateHeroState()
    {
        this.stateTxt.text = LanguageXml.GetLanguage("已领取");
        NguiUtil.SetGreyAndBoxCollider(this.getBtn, true);
        if(this.isHavaHero)
        {
            ItemConf itemConf = ConfigManager.Instance.itemConfMap[this.heroConf.chipId];
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得") + QualityColor.GetColorText(itemConf.Name, itemConf.Quality) + "x" + MAX_HERO_PART_ITEM_COUNT, 1.5f);
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得侠客") + QualityColor.GetColorText(this.heroConf.name, this.heroConf.baseQuality)+" x1", 1.5f);
        }
    }

    /// <summary>
    /// Runs once: it swaps this listener for an item-update listener and then requests the
    /// hero-part items.
    /// </summary>
    private void OnUpdateHeroList(BaseEvent be)
    {
        HeroManager.RemoveEventListener("update", OnUpdateHeroList);
        ItemManager.AddEventListener("ItemUpdate",this.OnUpdateHeroPart);
        ItemManager.UpdateList(ItemEnum.HERO_PART);
    }

    /// <summary>
    /// Only detaches itself, so the listener does not outlive one item update.
    /// </summary>
    private void OnUpdateHeroPart(BaseEvent be)
    {
        ItemManager.RemoveEventListener("ItemUpdate", this.OnUpdateHeroPart);
    }

    private void LoadHeroTexture()
    {
        // Maps the slot to a hero id through the event config, then to a bust icon URL through
        // that hero's actionResId.
        int heroId = SingletonInstance<SevenDaysActiveXml>.Instance.HeroIdList[this.loadIndex];
        this.url = AssetUtil.GetHeroBustIconUrl(ConfigManager.Instance.heroConfMap[heroId].actionResId);
        TextureLoader.Load(url, LoadHeroTextureComplete);
    }

    /// <summary>
    /// Each result is written to the slot at loadIndex. The cancel in Hide and in Show stops a
    /// stale callback from filling a slot twice or skipping one.
    /// </summary>
    private void LoadHeroTextureComplete(Texture2D texture)
    {
        UITexture uiTexture = this.heroTextureList[this.loadIndex];
        uiTexture.mainTexture = texture;
        // Every portrait arrives greyed. For slot 0, the ShowHeroInfo call right after removes the
        // grey again.
        NguiUtil.SetGrey(uiTexture.gameObject, true);
        // Selecting the first hero gives heroConf a value.
        if (loadIndex==0)
        {
            this.ShowHeroInfo(uiTexture.gameObject);
        }
        loadIndex++;
        if (this.loadIndex< TOTAL_HERO_COUNT)
        {
            LoadHeroTexture();
        }
    }

    /// <summary>
    /// Does nothing until a hero is selected. Ownership is checked when the prompt opens, and the
    /// request is sent only from the Alert confirm callback.
    /// </summary>
    private void ReqGetHero(GameObject go)
    {
        string msg = string.Empty;
        if (this.heroConf == null)
        {
            return;
        }
        this.isHavaHero = HeroManager.Contains(this.heroConf.id);
        if (this.isHavaHero)
        {
            ItemConf itemConf = ConfigManager.Instance.itemConfMap[this.heroConf.chipId];
            msg = LanguageXml.GetLanguage("你已拥有所选侠客，是否确认折换成") + QualityColor.GetColorText(itemConf.Name, itemConf.Quality) + "x" + MAX_HERO_PART_ITEM_COUNT;
        }
        else
        {
            msg = LanguageXml.GetLanguage("请问是否选择领取") + QualityColor.GetColorText(this.heroConf.name, this.heroConf.baseQuality);
        }
        // Both prompt variants end with the same warning that the choice is final.
        msg += LanguageXml.GetLanguage("？\n领取后将无法选择再次领取其他侠客！");
        Alert.Show(msg, delegate()
        {
            // The zero-based slot goes out one-based: slot 0 sends 1, slot 3 sends 4.
            SevenDaysActiveProxy.Instance.ReqGetHero(this.index+1);
        }, null, string.Empty, string.Empty, string.Empty, false, false, null, false, null);
    }

    /// <summary>
    /// Clicking the selected portrait returns at once. Otherwise the previous selection is restored
    /// (collider on, scale 1, grey) before the new one is raised.
    /// </summary>
    private void ShowHeroInfo(GameObject go)
    {
        int index = int.Parse(go.name);
        if (this.index == index)
        {
            return;
        }
        UITexture heroTexture;
        if (this.index != -1)
        {
            this.textureBCList[this.index].enabled = true;
            heroTexture = this.heroTextureList[this.index];
            heroTexture.transform.localScale = Vector3.one;
            NguiUtil.SetGrey(heroTexture.gameObject, true);
        }
        this.index = index;
        // With its collider off, the selected portrait ignores clicks until another one is chosen.
        this.textureBCList[this.index].enabled = false;
        heroTexture = this.heroTextureList[this.index];
        // Scale is multiplied here. Resetting it to Vector3.one on deselection keeps the 1.2 from
        // compounding.
        heroTexture.transform.localScale *= 1.2f;
        NguiUtil.SetGrey(heroTexture.gameObject, false);
        NguiUtil.BringToTop(this.gameObject, heroTexture.gameObject);
        this.heroConf = ConfigManager.Instance.heroConfMap[SingletonInstance<SevenDaysActiveXml>.Instance.HeroIdList[index]];
        this.infoTxt.text = this.heroConf.intro;
        // Skills are taken at the hero's base star. For example, with 3 skills, slots 0 to 2 are
        // shown and slots 3 and 4 are hidden.
        List<int> skillList = this.heroConf.GetSkillList(this.heroConf.id, this.heroConf.baseStar);
        SkillGrid skillGrid;
        int count = skillList.Count;
        for (int i = 0; i < TOTAL_SKILL_COUNT; i++)
        {
            skillGrid = this.skillList[i];
            if (i < count)
            {
                skillGrid.gameObject.SetActive(true);
                skillGrid.SkillID = skillList[i];
                // The grid is named by skill id, since ShowSkillInfo receives only the clicked
                // GameObject.
                skillGrid.name = skillGrid.SkillID.ToString();
            }
            else
            {
                skillGrid.gameObject.SetActive(false);
            }
        }
        if (this.selectNP==null)
        {
            this.selectNP = NguiParticle.GetParticle(10001242, null, null);
        }
        this.selectNP.transform.parent = heroTexture.transform;
        // The effect is placed at a fixed world offset from the portrait's position.
        this.selectNP.transform.position = heroTexture.transform.position + new Vector3(-30, 155f);
    }

    private void ShowSkillInfo(GameObject go)
    {
        AlignData align = new AlignData(go, AlignTypeEnum.ALIGN_TO_CENTER, null);
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, align, false, false, true);
    }
}
