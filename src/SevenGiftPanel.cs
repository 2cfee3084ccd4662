/*
 * Runs a seven-entry login-reward panel: each entry shows its reward items from SevenLoginGiftsXML
 * and a claim button, and the panel previews one of two heroes with a model, a star-coloured name
 * and skill grids. OnAwake binds the scene widgets once, and OnShow registers for reply 0x1ACB,
 * sends request 0x1ACA and fills the item grids. The reply handler onCmd_6851 reveals the claim
 * buttons, greys the claimed ones and picks the hero preview from the second entry's flag. Da and
 * Xiao switch the preview by hand, and each PickUp handler marks its entry claimed and sends
 * 0x1acc with the entry index.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

public class SevenGiftPanel : AppModule
{
	/// <summary>
	/// Hero config IDs for the two previews; GetMyAvatar and GetComparedAvatar also write these
	/// onto the spawned Avatar.
	/// </summary>
	private const int SECOND_DAY_HERO_ID = 1003;
	private const int SEVEN_DAY_HERO_ID = 1013;
    /// <summary>
    /// PlayerPrefs key written from every 6851 reply and read back in the same handler.
    /// </summary>
    private const string HeroId="HeroId";
    public SevenGiftPanel()
    {
    }
 
    private Avatar avatar;
    /// <summary>
    /// Scratch list, replaced once per entry in OnShow.
    /// </summary>
    private List<ItemInfo> itemInfo;
    /// <summary>
    /// One item list per entry, appended in entry order, so index i matches the 0x1acc argument
    /// sent by the PickUp handler for entry i.
    /// </summary>
    private List<List<ItemInfo>> ItemInfos;
    private UILabel name;
    private UISprite da;
    private UISprite xiao;
    private SkillGrid skillGrid;             //技能格子
	private UIGrid pailie;
    private Vector3 pos;
    private GameObject star;
    /// <summary>
    /// Sized to the seven content nodes; onCmd_6851 indexes these arrays by giftList position, so
    /// it assumes a reply with at most seven entries.
    /// </summary>
    private UIGrid[] daoju = new UIGrid[7];
    private UISprite[] pickbg = new UISprite[7];
    private UILabel[] picktext = new UILabel[7];
    /// <summary>
    /// Starts at 0 and becomes 1 when a reply reports the second entry claimed; every PickUp sets
    /// it to 2, which matches neither preview branch in onCmd_6851, so later replies leave the
    /// preview as it is.
    /// </summary>
    private int controlShowHero=0;
    /// <summary>
    /// Set true by every PickUp; it blocks the seven-day branch in onCmd_6851.
    /// </summary>
    private bool controlShowHero1=false;
    /// <summary>
    /// Callback handed to Avatar.GetAvatar; it is reassigned before each HeroInformation call so
    /// the new model gets the matching HeroID.
    /// </summary>
    private Action<Avatar> GetHero;  //用来显示角色模型
	private GameObject er;
	private GameObject qi;
    private UIScrollBar scrollBar;
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        // Reads SevenGiftsInfo[0] through [6], so the XML must supply at least seven entries.
        for (int i = 0; i < 7; i++) //显示符物名称数量
        {
            daoju[i] = transform.Find("Layer/Parent/scrollview/content" + i).Find("daoju" + i).GetComponent<UIGrid>();
            pickbg[i] = transform.Find("Layer/Parent/scrollview/content" + i).Find("pickbg" + i).GetComponent<UISprite>();
            picktext[i] = pickbg[i].transform.Find("picktext" + i).GetComponent<UILabel>();
            transform.Find("Layer/Parent/scrollview/content" + i + "/daySprite/dayTxt").gameObject.GetComponent<UILabel>().text = SevenLoginGiftsXML.Instance.SevenGiftsInfo[i].desc;
            transform.Find("Layer/Parent/scrollview/content" + i + "/dayTxt").gameObject.GetComponent<UILabel>().text = SevenLoginGiftsXML.Instance.SevenGiftsInfo[i].price;

            // Claim buttons stay hidden until a 6851 reply lists their entry.
            pickbg[i].gameObject.SetActive(false);
            picktext[i].gameObject.SetActive(false);
        }
        scrollBar = transform.Find("Layer/Parent/scrollBar").GetComponent<UIScrollBar>();   //滚动条

		er = transform.Find ("Layer/er").gameObject;
		qi = transform.Find ("Layer/qi").gameObject;
        star = transform.Find("Layer/Star").gameObject;
        name = transform.Find("Layer/name").GetComponent<UILabel>();
        da = transform.Find("Layer/da").GetComponent<UISprite>();
        xiao = transform.Find("Layer/xiao").GetComponent<UISprite>();
        pailie = transform.Find("Layer/pailie").GetComponent<UIGrid>();
        
        UIEventListener.Get(da.gameObject).onClick = Da;
        UIEventListener.Get(xiao.gameObject).onClick = Xiao;

        // The handlers receive only the clicked GameObject, so each button has its own method with
        // the entry index fixed in it.
        UIEventListener.Get(pickbg[0].gameObject).onClick = PickUp0;
        UIEventListener.Get(pickbg[1].gameObject).onClick = PickUp1;
        UIEventListener.Get(pickbg[2].gameObject).onClick = PickUp2;
        UIEventListener.Get(pickbg[3].gameObject).onClick = PickUp3;
        UIEventListener.Get(pickbg[4].gameObject).onClick = PickUp4;
        UIEventListener.Get(pickbg[5].gameObject).onClick = PickUp5;
        UIEventListener.Get(pickbg[6].gameObject).onClick = PickUp6;

        ItemInfos = new List<List<ItemInfo>>();
        // The star stays hidden for the default second-day preview; Xiao and the seven-day branch
        // turn it on.
        star.SetActive(false);
        controlShowHero = 0;
        controlShowHero1 = false;
    }
    protected override void OnHide()
    {
        // Pairs with AddCmdListener in OnShow, so replies that arrive while the panel is hidden
        // are not handled.
        SocketManager.RemoveCmdListener(0x1ACB, onCmd_6851);
    }

    /// <summary>
    /// Enlarges xiao to 90 high and raises it and qi, shrinks da to 80 and lowers it and er, then
    /// previews the seven-day hero at star 3. The moves are relative and Da does the exact
    /// opposite, so the two undo each other: xiao at y=0 goes to 5 and da to -5, and Da returns
    /// both to 0. Disabling xiao's own collider stops a repeat click from shifting the widgets
    /// twice.
    /// </summary>
    private void Xiao(GameObject go)
    {
    	xiao.GetComponent<UIWidget> ().height = 90;
		xiao.GetComponent<BoxCollider>().size= new Vector3(180,90,0);
		xiao.transform.localPosition=xiao.transform.localPosition+new Vector3(0,5,0);
		qi.transform.localPosition=qi.transform.localPosition+new Vector3(0,9,0);

		da.GetComponent<UIWidget> ().height = 80;
		da.GetComponent<BoxCollider>().size= new Vector3(180,80,0);
		da.transform.localPosition=da.transform.localPosition-new Vector3(0,5,0);
		er.transform.localPosition=er.transform.localPosition-new Vector3(0,9,0);
        star.SetActive(true);
        da.spriteName = "yq2_1";
        xiao.spriteName = "yq2_2";
        if (GetHero != null)
        {
            GetHero = null;
        }
        GetHero = GetComparedAvatar;
        // The star value 3 sets both the name colour and the skill list.
        HeroInformation(SEVEN_DAY_HERO_ID, 3, GetHero);
		xiao.GetComponent<BoxCollider>().enabled=false;
		da.GetComponent<BoxCollider>().enabled=true;

     }
    /// <summary>
    /// Mirror of Xiao: restores da as the large tab and previews the second-day hero at star 2.
    /// </summary>
    private void Da(GameObject go)
    {
       	da.GetComponent<UIWidget>().height = 90;
		da.GetComponent<BoxCollider>().size= new Vector3(180,90,0);
		da.transform.localPosition=da.transform.localPosition+new Vector3(0,5,0);
		er.transform.localPosition=er.transform.localPosition+new Vector3(0,9,0);

		xiao.GetComponent<UIWidget>().height = 80;
		xiao.GetComponent<BoxCollider>().size= new Vector3(180,80,0);
		xiao.transform.localPosition=xiao.transform.localPosition-new Vector3(0,5,0);
		qi.transform.localPosition=qi.transform.localPosition-new Vector3(0,9,0);
        star.SetActive(false);
        da.spriteName = "yq2_2";
        xiao.spriteName = "yq2_1";
        if (GetHero != null)
        {
            GetHero = null;
        }
        GetHero = GetMyAvatar;
        HeroInformation(SECOND_DAY_HERO_ID, 2, GetHero);
		xiao.GetComponent<BoxCollider>().enabled=true;
		da.GetComponent<BoxCollider>().enabled=false;
    }
    /// <summary>
    /// Parses the claim states. Only giftList[1].flag decides the stored HeroId value: 1 stores 1
    /// and sets controlShowHero to 1, while any other flag, or a list shorter than two, stores 0.
    /// </summary>
    private void onCmd_6851(BaseEvent e)
    {
        SocketEvent ev = (SocketEvent)e;
        ByteArray ba = ev.Data;
        Cmd_6851 cmd = new Cmd_6851(ba);
        if (cmd.giftList.Count>=2)
        {
            if (cmd.giftList[1].flag == 1)
            {
                PlayerPrefs.SetInt(HeroId, 1);
                controlShowHero = 1;
            }
            else
            {
                PlayerPrefs.SetInt(HeroId, 0);
            }
        }
        else
        {
            PlayerPrefs.SetInt(HeroId, 0);
        }
        // HeroId was just written from this reply, so these tests combine the current reply with
        // the controlShowHero value left by earlier replies and claims. For example, three entries
        // with [1].flag 1 and no claim this session take the second branch.
        if (controlShowHero == 0 && PlayerPrefs.GetInt(HeroId) == 0)//如果没领取第二天   第二天立绘
        {
            if (GetHero != null)
            {
                GetHero = null;
            }
            GetHero = GetMyAvatar;
            HeroInformation(SECOND_DAY_HERO_ID, 2, GetHero);
        }
        else if (controlShowHero == 1 && PlayerPrefs.GetInt(HeroId) == 1 && controlShowHero1 == false)//如果领取第二天 第七天立绘
        {
            if (GetHero != null)
            {
                GetHero = null;
            }
            GetHero = GetComparedAvatar;
            HeroInformation(SEVEN_DAY_HERO_ID, 3, GetHero);

			// Repeats the widget changes from Xiao, so the tabs look the same as after a manual
			// switch to the seven-day preview.
			xiao.GetComponent<UIWidget> ().height = 90;
			xiao.GetComponent<BoxCollider>().size= new Vector3(180,90,0);
			xiao.transform.localPosition=xiao.transform.localPosition+new Vector3(0,5,0);
			qi.transform.localPosition=qi.transform.localPosition+new Vector3(0,9,0);

			da.GetComponent<UIWidget> ().height = 80;
			da.GetComponent<BoxCollider>().size= new Vector3(180,80,0);
			da.transform.localPosition=da.transform.localPosition-new Vector3(0,5,0);
			er.transform.localPosition=er.transform.localPosition-new Vector3(0,9,0);

            star.SetActive(true);
            da.spriteName = "yq2_1";
            xiao.spriteName = "yq2_2";
            xiao.GetComponent<BoxCollider>().enabled=false;
            da.GetComponent<BoxCollider>().enabled=true;
        }
        // Only the entries in the reply get a visible button. A flag of 1 greys the button,
        // relabels it and makes it unclickable, and any other flag leaves it clickable.
        for (int i = 0; i < cmd.giftList.Count; i++)   //跟新领取状态
        {
            picktext[i].transform.gameObject.SetActive(true);
            pickbg[i].transform.gameObject.SetActive(true);
            if (cmd.giftList[i].flag == 1)
            {
                pickbg[i].spriteName = "btn";
                NguiUtil.SetGrey(pickbg[i].gameObject, true);
                picktext[i].text = LanguageXml.GetLanguage("已领取");
                picktext[i].spacingX = 2;
                pickbg[i].GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    
    /// <summary>
    /// Colours the name by star, clears the old skill grids and destroys the current avatar after
    /// stopping its effects. It then requests a new model fitted between the myTopLeft and
    /// myBottomRight nodes, with fun as the callback, and adds one skill grid per skill ID. Id must
    /// be a key in heroConfMap.
    /// </summary>
    private void HeroInformation(int Id, int star, Action<Avatar> fun)
    {
        name.text = QualityColor.GetColorText(ConfigManager.Instance.heroConfMap[Id].name, star);
        NguiUtil.RemoveGridAllChildren(pailie);
        // UnityEngine.Object's bool conversion is false for a null or already destroyed avatar.
        if (avatar)
        {
            avatar.GetComponent<AvatarAction>().DestroyEffect();
        }
        GameObject.DestroyImmediate(avatar);
        // fun receives the created Avatar and stores it in the avatar field.
        Avatar.GetAvatar(ConfigManager.Instance.heroConfMap[Id].actionResId
            ,transform.Find("myTopLeft"), transform.Find("myBottomRight")
            , fun, transform, 180,true);

        List<int> skillList = ConfigManager.Instance.heroConfMap[Id].GetSkillList(Id, star);
        int count = skillList.Count;
        for (int i = 0; i < count; i++)
        {
            skillGrid = SkillGrid.GetSkillGrid();
            skillGrid.SkillID = skillList[i];
            // Each skill grid is shrunk to 0.53 and named after its skill ID.
            skillGrid.transform.localScale = Vector3.one * 0.53F;
            pailie.AddChild(skillGrid.transform);
            skillGrid.name = skillGrid.SkillID.ToString();
			NguiUtil.BringToTop(gameObject,skillGrid.gameObject);
			
            // A click opens the skill info panel aligned to the right of the clicked grid.
            UIEventListener.Get(skillGrid.gameObject).onClick = OnClickSkillGrid;
        }
    }
    protected override void OnShow()
    {
        // The listener is registered before the request is sent, so the reply is handled.
        SocketManager.AddCmdListener(0x1ACB, onCmd_6851);
        SocketManager.Send(0x1ACA);


        for (int i = 0; i < 7; i++)
        {
            itemInfo = new List<ItemInfo>();
            // Pairs giftID[j] with giftNum[j], so each entry's giftNum must be at least as long as
            // its giftID.
            for (int j = 0; j < SevenLoginGiftsXML.Instance.SevenGiftsInfo[i].giftID.Count; j++)
            {
                ItemInfo info = new ItemInfo(null);
                ItemGrid iconItem = ItemGrid.GetItemGrid();

                info.ID = SevenLoginGiftsXML.Instance.SevenGiftsInfo[i].giftID[j];
                info.Count = SevenLoginGiftsXML.Instance.SevenGiftsInfo[i].giftNum[j];
                itemInfo.Add(info);

                iconItem.transform.localScale = Vector3.one * 0.75f;
				// Each item icon gets a 0.75 scale, the panel's draw order and a click handler for
				// tips.
				NguiUtil.BringToTop(gameObject,iconItem.gameObject);
                iconItem.Info = info;
                daoju[i].AddChild(iconItem.transform);
                UIEventListener.Get(iconItem.gameObject).onClick = OnIconClick;
            }
            ItemInfos.Add(itemInfo);

        }
    }
    private void OnClickSkillGrid(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_SKILL_INFO_PANEL, new AlignData(go, AlignTypeEnum.ALIGN_TO_RIGHT, null), false, false, true);
    }
    /// <summary>
    /// Callback for the second-day model: calls OnDisable on the previous avatar, keeps the new one
    /// at depth 100 and adds the AvatarAction that HeroInformation later uses to destroy its
    /// effects.
    /// </summary>
    private void GetMyAvatar(Avatar instance)
    {
        DestroyAvatar();
        avatar = instance;
        avatar.Depth = 100;
        avatar.HeroID = SECOND_DAY_HERO_ID;
        avatar.gameObject.AddComponent<AvatarAction>();
        
    }
    /// <summary>
    /// Same as GetMyAvatar, but tags the model with the seven-day hero ID.
    /// </summary>
    private void GetComparedAvatar(Avatar instance)
    {
        DestroyAvatar();
        avatar = instance;
        avatar.Depth = 100;
        avatar.HeroID = SEVEN_DAY_HERO_ID;
        avatar.gameObject.AddComponent<AvatarAction>();
        
    }
    /// <summary>
    /// Only calls OnDisable on the avatar; HeroInformation does the destroying.
    /// </summary>
    private void DestroyAvatar()
    {
        if (avatar != null)
        {
            avatar.OnDisable();
        }
    }
    private void OnIconClick(GameObject obj)
    {
        ItemGrid item = CommonUtil.GetComponent<ItemGrid>(obj.transform, string.Empty);
        // Tips open only for grids that carry item info, as set in OnShow.
        if (item.Info != null)
        {
            ItemTips.Show(item.Info.ID);
        }
    }
    /// <summary>
    /// Marks entry 0 claimed on screen before any reply, sends 0x1acc with index 0, shows its items
    /// in ItemAlert and disables the button. It then sets both control fields so later replies keep
    /// the current preview.
    /// </summary>
    private void PickUp0(GameObject go)
    {
        pickbg[0].spriteName = "btn";
        NguiUtil.SetGrey(pickbg[0].gameObject, true);
        picktext[0].spacingX = 2;
        picktext[0].text = LanguageXml.GetLanguage("已领取");
        SocketManager.Send(0x1acc, 0);
        ItemAlert.Show(ItemInfos[0]);
        pickbg[0].GetComponent<BoxCollider>().enabled = false;
        controlShowHero = 2;
        controlShowHero1 = true;
    }
    /// <summary>
    /// Same as PickUp0 for entry 1.
    /// </summary>
    private void PickUp1(GameObject go)
    {

        pickbg[1].spriteName = "btn";
        NguiUtil.SetGrey(pickbg[1].gameObject, true);
        picktext[1].spacingX = 2;
        picktext[1].text = LanguageXml.GetLanguage("已领取");
        SocketManager.Send(0x1acc, 1);
        ItemAlert.Show(ItemInfos[1]);
        pickbg[1].GetComponent<BoxCollider>().enabled = false;
        controlShowHero = 2;
        controlShowHero1 = true;
    }
    /// <summary>
    /// Same as PickUp0 for entry 2.
    /// </summary>
    private void PickUp2(GameObject go)
    {

        pickbg[2].spriteName = "btn";
        NguiUtil.SetGrey(pickbg[2].gameObject, true);
        picktext[2].spacingX = 2;
        picktext[2].text = LanguageXml.GetLanguage("已领取");
        SocketManager.Send(0x1acc, 2);
        ItemAlert.Show(ItemInfos[2]);
        pickbg[2].GetComponent<BoxCollider>().enabled = false;
        controlShowHero = 2;
        controlShowHero1 = true;
    }
    /// <summary>
    /// Same as PickUp0 for entry 3.
    /// </summary>
    private void PickUp3(GameObject go)
    {
       
        pickbg[3].spriteName = "btn";
        NguiUtil.SetGrey(pickbg[3].gameObject, true);
        picktext[3].spacingX = 2;
        picktext[3].text = LanguageXml.GetLanguage("已领取");
        SocketManager.Send(0x1acc, 3);
        ItemAlert.Show(ItemInfos[3]);
        pickbg[3].GetComponent<BoxCollider>().enabled = false;
        controlShowHero = 2;
        controlShowHero1 = true;
    }
    /// <summary>
    /// Same as PickUp0 for entry 4; the order of the steps differs, but the final state is the
    /// same.
    /// </summary>
    private void PickUp4(GameObject go)
    {
      
        NguiUtil.SetGrey(pickbg[4].gameObject, true);
        picktext[4].spacingX = 2;
        picktext[4].text = LanguageXml.GetLanguage("已领取");
        SocketManager.Send(0x1acc, 4);
        ItemAlert.Show(ItemInfos[4]);
        pickbg[4].spriteName = "btn";
        pickbg[4].GetComponent<BoxCollider>().enabled = false;
        controlShowHero = 2;
        controlShowHero1 = true;
    }
    /// <summary>
    /// Same as PickUp0 for entry 5.
    /// </summary>
    private void PickUp5(GameObject go)
    {
      
        NguiUtil.SetGrey(pickbg[5].gameObject, true);
        picktext[5].spacingX = 2;
        picktext[5].text = LanguageXml.GetLanguage("已领取");
        pickbg[5].spriteName = "btn";
        SocketManager.Send(0x1acc, 5);
        ItemAlert.Show(ItemInfos[5]);
        pickbg[5].GetComponent<BoxCollider>().enabled = false;
        controlShowHero = 2;
        controlShowHero1 = true;
    }
    /// <summary>
    /// Same as PickUp0 for entry 6, the last entry.
    /// </summary>
    private void PickUp6(GameObject go)
    {
        NguiUtil.SetGrey(pickbg[6].gameObject, true);
        picktext[6].spacingX = 2;
        picktext[6].text = LanguageXml.GetLanguage("已领取");
        pickbg[6].spriteName = "btn";
        SocketManager.Send(0x1acc, 6);
        ItemAlert.Show(ItemInfos[6]);
        pickbg[6].GetComponent<BoxCollider>().enabled = false;
        controlShowHero = 2;
        controlShowHero1 = true;
    }

}
