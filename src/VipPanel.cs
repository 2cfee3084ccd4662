/*
 * Runs the VIP panel: a header with the player's VIP icon and recharge progress, and a privilege
 * page for one VIP level showing its description, free gift, discounted gift, hero preview and
 * background. OnShow registers the server message listeners and OnHide removes them, so replies
 * are handled only while the panel is open. Server replies store reward state, pick
 * currentVipLevel and call RefreshVipPrivilege then RefreshPrivilege, which redraw everything for
 * that level. Navigation handlers only change currentVipLevel and call the same pair. Per-level
 * reward state is read at index currentVipLevel - 1, while config and backgrounds are keyed by the
 * level itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class VipPanel : AppModule {

	/// <summary>
	/// Set in OnAwake to the most recently awakened panel.
	/// </summary>
	public static VipPanel Instance;

	private Transform privilege;
	private UILabel privilegeLevelLabel;
	private UILabel privilegePrivilegeLabel;
	/// <summary>
	/// Static, so a model set through GetAvatar outlives this panel instance and is shared by
	/// GetRoleModel.
	/// </summary>
	private static Avatar _avatar;

	/// <summary>
	/// Level whose privilege page is shown, not necessarily the player's own; kept at 1 or above by
	/// every setter except GoToVipLevel, which takes it from a button name.
	/// </summary>
	private int currentVipLevel;

	/// <summary>
	/// Module to reopen when this panel hides; OnHide resets it to UI_NONE after use.
	/// </summary>
	private static ModuleEnum fromModule;
        

	private ProtoMsg.stVipBuyTaoCanInfo stVipBuyTaoCanInfo;
	private ProtoMsg.stGetVipRew_SC vipBounsLingQu;
	/// <summary>
	/// Null until the first reward-state reply, and the claim, buy and button-state code does
	/// nothing while it is null.
	/// </summary>
	private ProtoMsg.stUserVipRew_SC vipBounsState;

	private ProtoMsg.stGetVipRew_CS cs_VipBounsLingQu;
	private ProtoMsg.stUserVipRew_CS cs_VipBounsState;

	private Transform lingqu;

	/// <summary>
	/// Background textures keyed 1 to 15 from the children Texture1..Texture15; a level outside
	/// that range has no entry.
	/// </summary>
	private Dictionary<int, UITexture> vipBgDic;

	private GameObject privilegeLingQu;
	private UISprite sprite4;

	private float mouseX;
	private bool isModel;
	/// <summary>
	/// Remaining-day limit for card purchases: with 900 or more days left the purchase is refused,
	/// at 899 it goes ahead.
	/// </summary>
	private const uint VIP_MAX_DAY = 900;
	private uint monthVipDay;
	private uint yearVipDay;

	public static ModuleEnum FromModule {
		set	{ fromModule = value;}
	}

	/// <summary>
	/// Returns a clone of the stored avatar at the same world position, or null if GetAvatar has
	/// not been called.
	/// </summary>
	public static GameObject GetRoleModel(){
		if (_avatar!=null){
			GameObject bounsEffect = (GameObject)GameObject.Instantiate(_avatar.gameObject);
			bounsEffect.transform.position = _avatar.transform.position;
			return bounsEffect;
		}
		return null;
	}

    public void UpdateVip()
    {
        RefreshInfo();
    }

    protected override void OnAwake()
    {
        // Registers this panel as the static Instance before anything else so other code can reach
        // it once awake.
        isTryGC = true;
		Instance = this;
		
		CloseButton.AddCloseButton(transform, Hide);
		
        privilege = transform.Find("privilege");
		privilegeLevelLabel = CommonUtil.GetComponent<UILabel>(transform,"privilege/BounsRule/scroll/grid/UILabel_0");
		privilegePrivilegeLabel = CommonUtil.GetComponent<UILabel>(transform,"privilege/BounsRule/scroll/UILabel_0");
		// Lets the description label grow in height so long privilege text stays inside the scroll
		// view.
		privilegePrivilegeLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
		// Looked up scene-wide by name, not under this panel's transform.
		privilegeLingQu = GameObject.Find("privilegeLingQu");
		sprite4 = CommonUtil.GetComponent<UISprite>(transform,"UISprite_4");

        label_OldPrice = CommonUtil.GetComponent<UILabel>(transform, "privilege/tejialibao/Label_OldPrice");
        label_NewPrice = CommonUtil.GetComponent<UILabel>(transform, "privilege/tejialibao/Label_NewPrice");
		label_VipLevel = CommonUtil.GetComponent<UILabel>(transform, "privilege/Label_Vip");

        v_Texture = CommonUtil.GetComponent<UITexture>(transform, "v_Texture");


		libao_LingQu = transform.Find("privilege/zunxianglibao/Sprite_lingqu");
		tequan_Buy = transform.Find("privilege/tejialibao/Sprite_buy");

		label_LingQu = CommonUtil.GetComponent<UILabel>(transform,"privilege/zunxianglibao/Sprite_lingqu/Label");
		label_Buy = CommonUtil.GetComponent<UILabel>(transform, "privilege/tejialibao/Sprite_buy/Label");

		xiake = transform.Find("privilege/zunxianglibao/Sprite_XiaKe");

		bouns1 = transform.Find("privilege/bouns1");
		bouns2 = transform.Find("privilege/bouns2");
		scrollBar = CommonUtil.GetComponent<UIScrollBar>(transform,"privilege/BounsRule/Scroll Bar");
        
        UIEventListener.Get(transform.Find("privilege/prevSprite").gameObject).onClick = OnPrivilegePrevClick;
        UIEventListener.Get(transform.Find("privilege/nextSprite").gameObject).onClick = OnPrivilegeNextClick;

		UIEventListener.Get(libao_LingQu.gameObject).onClick = OnLingQu;
		UIEventListener.Get(tequan_Buy.gameObject).onClick = OnBuy;

		
		// Each grid child's name is a VIP level number, which GoToVipLevel parses to jump to that
		// level.
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/4").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/5").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/6").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/7").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/9").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/10").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/11").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/12").gameObject).onClick = GoToVipLevel;
		UIEventListener.Get(transform.Find("privilege/tequan/scroll/grid/15").gameObject).onClick = GoToVipLevel;

		transform.Find("privilege/zunxianglibao/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("尊享礼包");
		transform.Find("privilege/tejialibao/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("特价礼包");
		transform.Find("privilege/tejialibao/oldPriceLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("原价：");
		transform.Find("privilege/tejialibao/newPriceLabel").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("现价：");

		transform.Find("max/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("V等级达到最高！");

		transform.Find("privilege/zunxianglibao/Sprite_XiaKe/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("侠客预览");

		vipBgDic = new Dictionary<int, UITexture>();
		// Builds keys 1 to 15 and hides every background; RefreshPrivilege later shows exactly
		// one.
		for (int i = 1; i < 16; i++)
		{
			UITexture tex = transform.Find("Texture" + i).GetComponent<UITexture>();
			tex.gameObject.SetActive(false);
			vipBgDic.Add(i,tex);
		}
    }

    protected override void OnShow()
    {
		// Runs the level check and sends the reward-state request before the listeners below are
		// added.
		OnPrivilegeClick(null);
		ProtoManager.AddMsgListener<ProtoMsg.stAckBuyTaoCanInfo_SC>(OnstAckBuyTaoCanInfo_SC);	
		ProtoManager.AddMsgListener<ProtoMsg.stVipBuyTaoCanInfo>(OnstVipBuyTaoCanInfo);
		ProtoManager.AddMsgListener<ProtoMsg.stGetVipRew_SC>(OnVipLingQuBouns);
		ProtoManager.AddMsgListener<ProtoMsg.stUserVipRew_SC>(OnVipBounsStates);	
		ProtoManager.AddMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(RetVipDay);	
		SocketManager.AddCmdListener(6155u, OnCmd_6155);
		SocketManager.Send(6820u);
    }

    protected override void OnHide()
    {
		ProtoManager.RemoveMsgListener<ProtoMsg.stAckBuyTaoCanInfo_SC>(OnstAckBuyTaoCanInfo_SC);	
		ProtoManager.RemoveMsgListener<ProtoMsg.stVipBuyTaoCanInfo>(OnstVipBuyTaoCanInfo);
		ProtoManager.RemoveMsgListener<ProtoMsg.stGetVipRew_SC>(OnVipLingQuBouns);
		ProtoManager.RemoveMsgListener<ProtoMsg.stUserVipRew_SC>(OnVipBounsStates);		
		ProtoManager.RemoveMsgListener<ProtoMsg.stAckTaoCanCardInfo_SC>(RetVipDay);	
		SocketManager.RemoveCmdListener(6155u, OnCmd_6155);
		// Reopens the module that opened this panel, then clears it so a later hide does not
		// reopen it again.
		if(fromModule != ModuleEnum.UI_NONE)
		{
			ModuleManager.Show(fromModule);
			fromModule = ModuleEnum.UI_NONE;
		}
    }

	void RetVipDay(BaseEvent be)
	{
		ProtoMsg.stAckTaoCanCardInfo_SC info = (be as ProtoEvent).GetData<ProtoMsg.stAckTaoCanCardInfo_SC>();
		// Types 201 and 204 both count as the month card and 202 as the year card, the same
		// grouping OnCardGridClick uses; other types are ignored.
		if (info.type == 201 || info.type == 204) monthVipDay = info.leftDay;
		else if (info.type == 202) yearVipDay = info.leftDay;
	}

	/// <summary>
	/// Updates the purchase count for the matching package type, or appends a new entry when none
	/// matches, then asks the server for fresh reward state.
	/// </summary>
	void OnstAckBuyTaoCanInfo_SC(BaseEvent e)
	{
		ProtoEvent em = e as ProtoEvent;
		ProtoMsg.stAckBuyTaoCanInfo_SC d = em.GetData<ProtoMsg.stAckBuyTaoCanInfo_SC>();

		bool has = false;
		// Expects stVipBuyTaoCanInfo to be set by an earlier OnstVipBuyTaoCanInfo, since its list
		// is read directly; with no break, every entry with a matching type gets the new count.
		foreach(ProtoMsg.stAckBuyTaoCanInfo_SC a in stVipBuyTaoCanInfo.infos)
		{
			if(a.type == d.type)
			{
				has = true;
				a.buycnt = d.buycnt;
			}
		}

		if(!has)
		{
			ProtoMsg.stAckBuyTaoCanInfo_SC e1 = new ProtoMsg.stAckBuyTaoCanInfo_SC();
			e1.type = d.type;
			e1.buycnt = d.buycnt;
			stVipBuyTaoCanInfo.infos.Add(e1);
		}

		OnVipBounsState_CS();
	}

	void OnVipBounsState_CS()
	{
		cs_VipBounsState = new ProtoMsg.stUserVipRew_CS();
		ProtoManager.Send(cs_VipBounsState);
	}



	void OnVipBounsLingQu_CS(uint type)
	{
		cs_VipBounsLingQu = new ProtoMsg.stGetVipRew_CS();
		// The server is told which level's gift is meant through currentVipLevel, so the request
		// targets the page being viewed.
		cs_VipBounsLingQu.vip_lev = (uint)currentVipLevel;
		cs_VipBounsLingQu.vtype = type;
		ProtoManager.Send(cs_VipBounsLingQu);
	}
	




    /// <summary>
    /// Stores the package info, copies both card day counts, redraws the header, then chooses the
    /// page to show.
    /// </summary>
    void OnstVipBuyTaoCanInfo(BaseEvent e)
    {
		ProtoEvent em = e as ProtoEvent;
		stVipBuyTaoCanInfo = em.GetData<ProtoMsg.stVipBuyTaoCanInfo>();
		monthVipDay = stVipBuyTaoCanInfo.kdaymonth;
		yearVipDay = stVipBuyTaoCanInfo.kdayyear;
		RefreshInfo();
		// GetStUserVipInfo is null before reward state arrives or when no level is claimable; the
		// page then falls back to the player's level, with VIP 0 shown as level 1.
		if (GetStUserVipInfo()==null)
			currentVipLevel = Math.Max(1, (int)Global.ActorInfo.VipLevel);
		else 
			currentVipLevel = (int)GetStUserVipInfo().vip_lev;

		RefreshVipPrivilege();
		RefreshPrivilege();
    }

	/// <summary>
	/// Applies a claim or buy result: the new state is written into the reward list at vip_lev - 1,
	/// one pop-up is shown per configured item, then the page is redrawn.
	/// </summary>
	void OnVipLingQuBouns(BaseEvent e)
	{
		ProtoEvent em = e as ProtoEvent;
		vipBounsLingQu = em.GetData<ProtoMsg.stGetVipRew_SC>();
		VipConf vip = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[vipBounsLingQu.vip_lev];
		if (vipBounsLingQu.vtype == 1)
		{
			// vtype 1 is the free gift, matching the value OnLingQu sends.
			vipBounsState.list[vipBounsLingQu.vip_lev - 1].free_state = vipBounsLingQu.state;
			for (int i = 0; i < vip.freeItems.Count; i++)
			{
				ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[vip.freeItems[i].ID];
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得：") + itemConf.Name + " " + vip.freeItems[i].Count + LanguageXml.GetLanguage("个"), 1.5f);
			}
		}
		else if (vipBounsLingQu.vtype == 2)
		{
			// vtype 2 is the discounted gift, matching the value OnBuy sends.
			vipBounsState.list[vipBounsLingQu.vip_lev - 1].sale_state = vipBounsLingQu.state;
			for (int i = 0; i < vip.saleItems.Count; i++)
			{
				ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[vip.saleItems[i].ID];
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("获得：") + itemConf.Name + " " + vip.saleItems[i].Count + LanguageXml.GetLanguage("个"), 1.5f);
			}
		}
		RefreshVipPrivilege();
		RefreshPrivilege();
	}

	void OnVipBounsStates(BaseEvent e)
	{
		ProtoEvent em = e as ProtoEvent;
		vipBounsState = em.GetData<ProtoMsg.stUserVipRew_SC>();
		// Opens on the first level whose free gift is claimable, otherwise on the player's own
		// level.
		if (GetStUserVipInfo()==null)
			currentVipLevel = Math.Max(1, (int)Global.ActorInfo.VipLevel);
		else
			currentVipLevel = (int)GetStUserVipInfo().vip_lev;
		RefreshVipPrivilege();
		RefreshPrivilege();
	}

	void OnCmd_6155(BaseEvent e)
	{
		// The refresh is queued for the next frame instead of running inside the socket callback.
		Main.RunInNextFrame(() =>
		{
			this.RefreshInfo();
		});
	}
    
	void OnPrivilegeClick(GameObject go)
    {	
		// Below player level 10 only a pop-up is shown; reward state is not requested and the page
		// level is not set here.
		if (Global.ActorInfo.Level < 10)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到10级后再行操作！"), 1.5f);
			return;
		}
        OnVipBounsState_CS();
		// Resets the frame sprite's position and size for the privilege layout.
		sprite4.transform.localPosition = new Vector3(346,-101,0);
		sprite4.width = 1172;
		sprite4.height = 822;
		if(Global.ActorInfo == null)
		{
			currentVipLevel = 1;
		}
		else
		{
        	// VIP 0 maps to 1 because the config, reward list and backgrounds start at level 1.
        	currentVipLevel = Math.Max(1, (int)Global.ActorInfo.VipLevel);
		}
		if (_avatar != null)
		{
			_avatar.gameObject.SetActive(true);
			_avatar.Model.SetActive(true);
		}
    }



    void OnPrivilegePrevClick(GameObject go)
    {
		// Stops at level 1 and does nothing while isModel is true.
		if (currentVipLevel > 1 && !isModel)
		{
			--currentVipLevel;
			RefreshVipPrivilege();
			RefreshPrivilege();
		}
    }

    void OnPrivilegeNextClick(GameObject go)
    {
		// The next level must exist in the config, so the top configured level is the upper bound.
		if (SingletonInstance<ConfigManager>.Instance.vipConfDictionary.ContainsKey(currentVipLevel + 1) && !isModel)
		{
			++currentVipLevel;
			RefreshVipPrivilege();
			RefreshPrivilege();
		}
    }

	void GoToVipLevel(GameObject go)
	{
		// Parses the clicked button's name, e.g. child "12" shows level 12.
		currentVipLevel = int.Parse(go.name);
		RefreshVipPrivilege();
		RefreshPrivilege();
	}

	/// <summary>
	/// Swipe handler: press records the pointer x, release compares it; e.g. 400 at press and 300
	/// at release means a leftward drag and goes to the previous level, a rightward drag goes to
	/// the next, and no horizontal movement does nothing.
	/// </summary>
	void OnPressPrivilege(GameObject go, bool isPress)
	{
		if (isPress)
		{
			mouseX = Input.mousePosition.x;
		}
		else
		{ 
			if (mouseX > Input.mousePosition.x)
			{
				OnPrivilegePrevClick(go);
			}
			else if (mouseX < Input.mousePosition.x)
			{
				OnPrivilegeNextClick(go);
			}
		}
	}

	UILabel label_OldPrice;
	UILabel label_NewPrice;
	UILabel label_VipLevel;

	Transform libao_LingQu;
	UILabel label_LingQu;

	UITexture v_Texture;
	UITexture curVipTextureBg;

	Transform tequan_Buy;
	UILabel label_Buy;


	Transform xiake;


	Transform bouns1;
	Transform bouns2;

	UIScrollBar scrollBar;


	void OnLingQu(GameObject go)
	{
		if (vipBounsState!=null)
		{
			// Free gift state: 0 means the level is not reached, 1 claimable, 2 already claimed;
			// only state 1 sends a claim request.
			if (vipBounsState.list[currentVipLevel-1].free_state==0)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到V") + currentVipLevel + LanguageXml.GetLanguage("级即可领取"), 1.5f);
			}
			else if (vipBounsState.list[currentVipLevel-1].free_state==1)
			{
				OnVipBounsLingQu_CS(1);
			}
			else if (vipBounsState.list[currentVipLevel-1].free_state==2)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已领取"), 1.5f);
			}
		}
	}
	void OnBuy(GameObject go)
	{
		if (vipBounsState!=null)
		{	
			// Sale state uses the same 0, 1, 2 meaning as the free gift, with 1 meaning
			// purchasable.
			if (vipBounsState.list[currentVipLevel-1].sale_state==0)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("达到V") + currentVipLevel + LanguageXml.GetLanguage("级即可购买"), 1.5f);
			}
			else if (vipBounsState.list[currentVipLevel-1].sale_state==1)
			{
                Alert.Show(LanguageXml.GetLanguage("花费") + label_NewPrice.text + LanguageXml.GetLanguage("元宝购买V") + currentVipLevel + LanguageXml.GetLanguage("特价礼包?"), () =>
				{
					// Price is parsed back from label_NewPrice, which RefreshPrivilege fills from
					// peckNewPrice for the same level, and is checked against the player's
					// diamonds only after the confirmation.
					if (Global.ActorInfo.Diamand >= int.Parse(label_NewPrice.text))
					{
						OnVipBounsLingQu_CS(2);
					}
					else
					{
						PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("元宝不够"), 1.5f);
					}
				});
			}
			else if (vipBounsState.list[currentVipLevel-1].sale_state==2)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("奖励已购买"), 1.5f);
			}
		}
	}

	void OnCardGridClick(GameObject go)
	{
		VipCardGrid card = CommonUtil.GetComponent<VipCardGrid>(go.transform,string.Empty);
		// Refuses the purchase when the matching card already has VIP_MAX_DAY or more days left.
		if (card.Conf.type == 201 || card.Conf.type == 204) //月卡
		{
			if (monthVipDay >= VIP_MAX_DAY)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前月卡剩余天数过多，请过段时间再行够买！"), 1.5f);
				return;
			}
		}
		else if (card.Conf.type == 202) //年卡
		{
			if (yearVipDay >= VIP_MAX_DAY)
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("当前年卡剩余天数过多，请过段时间再行够买！"), 1.5f);
				return;
			}
		}

		Alert.Show(LanguageXml.GetLanguage("花费￥") + card.Conf.money +LanguageXml.GetLanguage("购买") + card.Conf.name + LanguageXml.GetLanguage("？"), () =>
		{
			if (card.Conf.type == 201 || card.Conf.type == 204) //月卡
			{
				PayManager.Pay(card.Conf.appleId);
			}
			else if (card.Conf.type == 202) //年卡
			{
				PayManager.Pay(card.Conf.appleId);
			}
			// After payment starts, the card type is sent to the server as one byte.
			SocketManager.Send(6817u, (byte)card.Conf.type);
		});
	}

	void OnShopGridClick(GameObject go)
	{
		VipShopGrid shop = CommonUtil.GetComponent<VipShopGrid>(go.transform,string.Empty);
		Alert.Show(LanguageXml.GetLanguage("花费￥") + shop.Conf.money + LanguageXml.GetLanguage("购买") + shop.Conf.gold + LanguageXml.GetLanguage("元宝套餐？"), () =>
		{
			PayManager.Pay(shop.Conf.appleId);
			// Sends the package type to the server after the payment call, as the card purchase
			// does.
			SocketManager.Send(6821u, shop.Conf.type);
		});
	}

    void RefreshInfo()
    {
        // VIP 0 uses a fixed icon id; other levels add an offset that changes at 13.
        if (Global.ActorInfo.VipLevel == 0)
        {
            TextureLoader.Load(AssetUtil.GetItemIconUrl(285), delegate(Texture2D texture)
            {
                // The panel may be gone when the load finishes, so the callback checks the texture
                // first.
                if (v_Texture != null)
                {
                    v_Texture.mainTexture = texture;
                    v_Texture.MakePixelPerfect();
                }
            });
        }
        else
        {
			uint vicon = 0;
			int degree = (int)Global.ActorInfo.VipLevel;

			// E.g. VIP 5 loads icon 5 + 252 = 257, VIP 13 loads 13 + 273 = 286.
			if (degree < 13)
			{
				vicon = (uint)degree + 252;
			}
			else
			{
				vicon = (uint)degree + 273;
			}
			TextureLoader.Load(AssetUtil.GetItemIconUrl((int)vicon), delegate(Texture2D texture)
            {
                if (v_Texture != null)
                {
                    v_Texture.mainTexture = texture;
                    v_Texture.MakePixelPerfect();
                }
            });
        }

		// Progress is measured toward the next level; if no config exists for it the player is at
		// the top level.
		int nextVIpLevel = (int)Global.ActorInfo.VipLevel + 1;
        if (SingletonInstance<ConfigManager>.Instance.vipConfDictionary.ContainsKey(nextVIpLevel))
        {
            transform.Find("next").gameObject.SetActive(true);
            transform.Find("max").gameObject.SetActive(false);
			VipConf vipConf = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[nextVIpLevel];
			CommonUtil.GetComponent<UILabel>(transform, "progressLabel").text = Global.ActorInfo.RechargeNum + "/" + vipConf.money;
			// Float division scales recharge to the 668-pixel bar, e.g. 150 of 600 gives 0.25 ×
			// 668 = 167.
			CommonUtil.GetComponent<UISprite>(transform, "progressSprite").width = (int)((float)Global.ActorInfo.RechargeNum / vipConf.money * 668f);
			// Hidden at zero recharge so an empty bar is not drawn.
			CommonUtil.GetComponent<UISprite>(transform, "progressSprite").gameObject.SetActive(Global.ActorInfo.RechargeNum != 0);
			// Shows how much more recharge is needed: next level's money minus the current
			// recharge.
			CommonUtil.GetComponent<UILabel>(transform, "next/nextLabel_1").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("再充值"), new Color(221f / 255f, 187f / 255f, 67f / 255f)) +
				(vipConf.money - Global.ActorInfo.RechargeNum);
			CommonUtil.GetComponent<UILabel>(transform, "next/nextLabel_2").text = NguiUtil.GetColorString(LanguageXml.GetLanguage("升级为"), new Color(221f / 255f, 187f / 255f, 67f / 255f)) +
				NguiUtil.GetColorString("V" + nextVIpLevel, Color.red);
        }
        else
        {
            transform.Find("next").gameObject.SetActive(false);
			transform.Find("max").gameObject.SetActive(true);
            // At the top level the bar is drawn full and the label uses the current level's
            // config.
            VipConf vipConf = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[nextVIpLevel - 1];
			CommonUtil.GetComponent<UILabel>(transform, "progressLabel").text = Global.ActorInfo.RechargeNum + "/" + vipConf.money;
			CommonUtil.GetComponent<UISprite>(transform, "progressSprite").width = 668;
        }
    }



	void UpdateVipLingQu()
	{
	}

    /// <summary>
    /// Updates the gift buttons, then shows the hero preview only when the level's config has an
    /// item, using the hero id from that item's config.
    /// </summary>
    void RefreshVipPrivilege()
    {
		SetButtonState();
		VipConf vipConf = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel];
		if (vipConf.item != null)
		{
			xiake.gameObject.SetActive(true);
			ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[vipConf.item.ItemId];
			if(itemConf != null)
			{
				xiake.GetComponent<HeroSkillView>().HeroId = itemConf.HeroId;
			}
		}
		else
		{
			xiake.gameObject.SetActive(false);
		}
    }

	/// <summary>
	/// Greys and relabels both buttons from the shown level's state; a red point is added only when
	/// the free gift is claimable and removed in the other free states.
	/// </summary>
	public void SetButtonState()
	{
		if (vipBounsState!=null)
		{
			if (vipBounsState.list[currentVipLevel-1].free_state==0)
			{
				NguiUtil.SetGrey(libao_LingQu.gameObject, true);
				label_LingQu.text = LanguageXml.GetLanguage("未达成");
				RedPoint r = libao_LingQu.gameObject.GetComponent<RedPoint>();
				if (r != null)
				{
					// Calls the component's OnDestroy directly before Destroy removes it.
					r.OnDestroy();
					Destroy(r);
				}
			}
			else if (vipBounsState.list[currentVipLevel-1].free_state==1)
			{
				NguiUtil.SetGrey(libao_LingQu.gameObject, false);
				label_LingQu.text = LanguageXml.GetLanguage("领取");
				RedPoint r = libao_LingQu.gameObject.GetComponent<RedPoint>();
				if (r == null) libao_LingQu.gameObject.AddComponent<RedPoint>();
			}
			else if (vipBounsState.list[currentVipLevel-1].free_state==2)
			{
				NguiUtil.SetGrey(libao_LingQu.gameObject, true);
				label_LingQu.text = LanguageXml.GetLanguage("已领取");
				RedPoint r = libao_LingQu.gameObject.GetComponent<RedPoint>();
				if (r != null)
				{
					r.OnDestroy();
					Destroy(r);
				}
			}



			if (vipBounsState.list[currentVipLevel-1].sale_state==0)
			{
				NguiUtil.SetGrey(tequan_Buy.gameObject, true);
				label_Buy.text = LanguageXml.GetLanguage("未达成");
			}
			else if (vipBounsState.list[currentVipLevel-1].sale_state==1)
			{
				NguiUtil.SetGrey(tequan_Buy.gameObject, false);
				label_Buy.text = LanguageXml.GetLanguage("购买");
			}
			else if (vipBounsState.list[currentVipLevel-1].sale_state==2)
			{
				NguiUtil.SetGrey(tequan_Buy.gameObject, true);
				label_Buy.text = LanguageXml.GetLanguage("已购买");
			}
		}
	}

	/// <summary>
	/// Returns the first level entry whose free gift is claimable, or null when none is or no
	/// reward state has arrived.
	/// </summary>
	public ProtoMsg.stUserVipInfo GetStUserVipInfo()
	{
		if (vipBounsState == null)
		{
			return null;
		}
		for (int i = 0; i < vipBounsState.list.Count; i++)
		{
			if (vipBounsState.list[i].free_state == 1)
			{
				return vipBounsState.list[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Stores the avatar statically, turns its model 180° about Y, sets depth 10 and position, and
	/// adds a HeroSkillView bound to the avatar's hero; isModel is cleared so page navigation
	/// works.
	/// </summary>
	public void GetAvatar(Avatar instance)
    {
		_avatar = instance;

		GameObject go = _avatar.Model;
		go.transform.localEulerAngles = new Vector3(0, 180, 0);
		_avatar.Depth = 10;

		_avatar.transform.localScale = _avatar.transform.localScale * 1.0f;
		_avatar.transform.localPosition = new Vector3(256, -216, 0);
		_avatar.gameObject.AddComponent<HeroSkillView>();
		_avatar.gameObject.GetComponent<HeroSkillView>().HeroId = _avatar.HeroID;

		isModel = false;
    }

    /// <summary>
    /// Redraws the privilege page for currentVipLevel; every part reads the config at that level,
    /// so the level must exist in vipConfDictionary.
    /// </summary>
    void RefreshPrivilege()
    {
		privilegeLevelLabel.text = "V" + currentVipLevel + LanguageXml.GetLanguage("特权");
		// Config text holds literal backslash-n pairs, turned into real line breaks here.
		privilegePrivilegeLabel.text = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].privilegeDes.Replace("\\n", "\n");
		label_VipLevel.text = currentVipLevel.ToString();    	

    	// Old entries for both gift slots are removed before the new level's free and sale items
    	// are added, so items do not pile up across levels.
    	FactionItemBouns.Instance.ReMoveBounsDirt(FactionBounsEnum.FACTION_TYPE_7);
		FactionItemBouns.Instance.ReMoveBounsDirt(FactionBounsEnum.FACTION_TYPE_8);

		FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_7, SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].freeItems);
		FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_8, SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].saleItems);

		
		{
			// Destroys the item grids drawn for the previous level before ShowItem draws the new
			// ones.
			ItemGrid[] lst = bouns1.GetComponentsInChildren<ItemGrid>();
			foreach(ItemGrid a in lst)
			{
				Destroy(a.gameObject);
			}
		}

		{
			ItemGrid[] lst = bouns2.GetComponentsInChildren<ItemGrid>();
			foreach(ItemGrid a in lst)
			{
				Destroy(a.gameObject);
			}
		}
		
		FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_7, bouns1, 3);
		FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_8, bouns2, 3);
		
		label_OldPrice.text = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].peckOldPrice.ToString();
		label_NewPrice.text = SingletonInstance<ConfigManager>.Instance.vipConfDictionary[currentVipLevel].peckNewPrice.ToString();

		
		// Arrow visibility matches the bounds used by the previous and next handlers.
		transform.Find("privilege/prevSprite").gameObject.SetActive(currentVipLevel > 1);
		transform.Find("privilege/nextSprite").gameObject.SetActive(SingletonInstance<ConfigManager>.Instance.vipConfDictionary.ContainsKey(currentVipLevel + 1));

		// Hides the previous level's background before showing the one for this level.
		if (curVipTextureBg != null)
		{
			curVipTextureBg.gameObject.SetActive(false);
		}
		curVipTextureBg = vipBgDic[currentVipLevel];

		curVipTextureBg.gameObject.SetActive(true);

		// Scrolls the description back to the start for each newly shown level.
		scrollBar.value = 0;
    }
}
