/*
 * Drives a pre-match formation screen with nine hero slots and an equipped combination skill, kept
 * in step with the server over socket commands and proto messages. OnShow hides the panel, starts
 * a one-second countdown and requests the skill list; its update event sends 5016, and the 5017
 * reply fills `info`, reveals the panel and places selected heroes not yet on the board. Slot
 * moves, whether from dragging or from that placement, are sent as 5013 and applied to `info.list`
 * only when the server echoes them back. OK locks input through `isComplete`, and 6722 or 6737
 * replace this panel with the match-enter module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ProtoMsg;

public class PipeisaiFormationPanel : AppModule
{
	private Transform heti;
	private Transform chongwu;
	private UILabel statusLabel;
	private UILabel hetiNameTxt;
	private string hetiTip;
	
	//选择侠客
	private UIGrid xiakeGrid;
	private UIGrid hetiGrid;
	private UIGrid chongwuGrid;
	
	//阵型侠客
	private List<HeroGrid> zhenxingXiakeGridList;
	private List<Transform> zhenxingXiakeTransformList;
	private ReinforcementGrid zhenxingHetiGrid;
	private ReinforcementGrid zhenxingChongwuGrid;
	
	/// <summary>
	/// Server snapshot of this formation: `list` holds one hero ID per slot, at slot number minus
	/// one with 0 meaning empty, and `reinfid` is the equipped skill, 0 meaning none. Most handlers
	/// read it, so they are only valid after OnCmd_5017 has set it.
	/// </summary>
	private Cmd_5017 info;
	
	private int currentTag;
	
	private bool isPress;
	
	/// <summary>
	/// Seconds left on the countdown shown by RefreshTime; OnShow starts it at 30.
	/// </summary>
	private int waitingTime;
	/// <summary>
	/// Set once by OnOkClick and never cleared here; while true, dragging, skill selection and OK
	/// are ignored.
	/// </summary>
	private bool isComplete;
	
	private Transform dragXiakeTransform;
	private HeroGrid dragXiakeGrid;
	
	private UIScrollView scrollView;
	
	public PipeisaiFormationPanel()
	{
	}
	
	/// <summary>
	/// While a slot is pressed, moves the drag copy to follow the pointer. Pixels are centred on
	/// the screen and scaled to a 1920-wide UI on both axes, then offset by 76. At 1280x720 with
	/// the mouse at (1280,720): x = (1280-640)*1.5-76 = 884, y = (720-360)*1.5+76 = 616.
	/// </summary>
	public void Update()
	{
		if (isPress)
		{
			Vector2 pos = Vector2.zero;
			pos.x = (Input.mousePosition.x - Screen.width / 2) * (1920f / Screen.width) - 76f;
			pos.y = (Input.mousePosition.y - Screen.height / 2) * (1920f / Screen.width) + 76f;
			if (dragXiakeGrid != null)
			{
				dragXiakeGrid.transform.localPosition = pos;
			}
		}
	}
	
	protected override void OnAwake()
	{
		ResizeUtil.AlignToTop(transform.Find("top").gameObject);
		ResizeUtil.AlignToBottom(transform.Find("bottom").gameObject);
		ResizeUtil.ResizeHeight(transform.Find("midBg").gameObject);
		this.heti = transform.Find("heti");
		this.chongwu = transform.Find("chongwu");
		this.hetiNameTxt = transform.Find("hetiSprite/UILabel_0").gameObject.GetComponent<UILabel>();
		this.hetiNameTxt.width = 400;
		this.statusLabel = CommonUtil.GetComponent<UILabel>(transform, "statusLabel");
		this.xiakeGrid = CommonUtil.GetComponent<UIGrid>(transform, "selfHero/heroGrid");
		this.hetiGrid = CommonUtil.GetComponent<UIGrid>(transform, "heti/Panel/Grid");
		UIPanel hetiPanel = transform.Find("heti/Panel").GetComponent<UIPanel>();
		hetiPanel.clipOffset = Vector2.zero;
		hetiPanel.clipSoftness = new Vector2(4, 4);
		hetiPanel.SetRect(256f, -27f, 512f, 220f);
		this.scrollView = transform.Find("heti/Panel").GetComponent<UIScrollView>();
		this.scrollView.disableDragIfFits = false;
		
		this.zhenxingXiakeGridList = new List<HeroGrid>();
		this.zhenxingXiakeTransformList = new List<Transform>();
		// Slot grids are added in slot order, so index k of zhenxingXiakeGridList is slot k+1;
		// OnZhenxingXiakePress relies on this through IndexOf.
		for (int i = 1; i <= 9; i++)
		{
			Transform gridTransform = transform.Find("zhenxing/grid_" + i);
			zhenxingXiakeTransformList.Add(gridTransform);
			HeroGrid grid = HeroGrid.GetHeroGrid();
			grid.transform.parent = gridTransform;
			grid.transform.localScale = Vector3.one * 0.9f;
			grid.transform.localPosition = new Vector3(23, -23, 0);
			NguiUtil.BringToTop(gridTransform.gameObject, grid.gameObject);
			NguiUtil.BringToTop(gridTransform.gameObject, transform.Find("zhenxing/grid_" + i + "/Sprite").gameObject);
			this.zhenxingXiakeGridList.Add(grid);
			UIEventListener.Get(grid.gameObject).onPress = this.OnZhenxingXiakePress;
		}
		
		zhenxingHetiGrid = ReinforcementGrid.GetReinforcementGrid();
		zhenxingHetiGrid.transform.parent = transform;
		zhenxingHetiGrid.transform.localScale = Vector3.one;
		zhenxingHetiGrid.transform.localPosition = new Vector3(416, 214, 0);
		NguiUtil.BringToTop(gameObject, zhenxingHetiGrid.gameObject);	
		
		UIEventListener.Get(transform.Find("button/tagSprite_2").gameObject).onClick = OnTagClick;
		UIEventListener.Get(transform.Find("skillSprite").gameObject).onClick = OnSkillClick;
		UIEventListener.Get(transform.Find("okSprite").gameObject).onClick = OnOkClick;
		
		this.hetiTip = LanguageXml.GetLanguage("出战合体");
		this.hetiNameTxt.text = this.hetiTip;
		transform.Find("selfHero/UILabel_0").gameObject.GetComponent<UILabel>().text = 
			LanguageXml.GetLanguage("我方阵容");
		transform.Find("tagSprite_1/Label_2").gameObject.GetComponent<UILabel>().text = 
			LanguageXml.GetLanguage("选择侠客");
		transform.Find("tagSprite_2/Label_1").gameObject.GetComponent<UILabel>().text = 
			LanguageXml.GetLanguage("调整阵型");
		transform.Find("titleSprite/UILabel_0").gameObject.GetComponent<UILabel>().text = 
			LanguageXml.GetLanguage("出战侠客");
		transform.Find("button/tagSprite_2/Label").gameObject.GetComponent<UILabel>().text = 
			LanguageXml.GetLanguage("合体");
	}

	/// <summary>
	/// The panel stays inactive behind a loading alert until the 5017 reply arrives. The countdown
	/// starts right away, not when the panel appears.
	/// </summary>
	protected override void OnShow()
	{
		gameObject.SetActive(false);
		LoadingAlert.ShowAlarm(string.Empty, true, 0, true);
		
		waitingTime = 30;
		InvokeRepeating("RefreshTime", 0f, 1f);
		SocketManager.AddCmdListener(5013, OnCmd_5013);	//侠客阵型交换返回
		SocketManager.AddCmdListener(5015, OnCmd_5015);	//阵型确认返回
		SocketManager.AddCmdListener(6722, OnCmd_6722);	//都点击开始战斗
		SocketManager.AddCmdListener(6737, OnCmd_6737);	//获取双方选择侠客战力
		ProtoManager.AddMsgListener<stRetCompSkillOpEr_SC>(OnstRetCompSkillOpEr_SC);
		ProtoManager.AddMsgListener<stReqEquipCompSkill_CSC>(OnstReqEquipCompSkill_CSC);
		
		// The formation request is sent only after the skill list refreshes, so UpdateHetiList and
		// UpdateZhenxingHeti have data once 5017 arrives.
		ReinforcementManager.AddEventListener("update", OnReinforcementUpdate);
		ReinforcementManager.UpdateList();
	}
	
	protected override void OnHide()
	{
		ReinforcementManager.RemoveEventListener("update", OnReinforcementUpdate);
		// 5017 is removed here too, because the panel may be hidden before its one-shot handler
		// has run.
		SocketManager.RemoveCmdListener(5017, OnCmd_5017);
		SocketManager.RemoveCmdListener(5013, OnCmd_5013);
		SocketManager.RemoveCmdListener(5015, OnCmd_5015);
		SocketManager.RemoveCmdListener(6722, OnCmd_6722);
		SocketManager.RemoveCmdListener(6737, OnCmd_6737);
		ProtoManager.RemoveMsgListener<stRetCompSkillOpEr_SC>(OnstRetCompSkillOpEr_SC);
		ProtoManager.RemoveMsgListener<stReqEquipCompSkill_CSC>(OnstReqEquipCompSkill_CSC);
	}
	
	/// <summary>
	/// Runs once: it removes itself, then registers for 5017 before sending 5016, so the reply
	/// cannot arrive before a listener is in place.
	/// </summary>
	private void OnReinforcementUpdate(BaseEvent e)
	{
		ReinforcementManager.RemoveEventListener("update", OnReinforcementUpdate);
		SocketManager.AddCmdListener(5017, OnCmd_5017);
		SocketManager.Send(5016, (ushort)5);
	}
	
	private void OnCmd_5017(BaseEvent e)
	{
		SocketManager.RemoveCmdListener(5017, OnCmd_5017);
		SocketEvent se = e as SocketEvent;
		// `info` is assigned before the destroyed-object check; in Unity a destroyed component
		// compares equal to null.
		this.info = new Cmd_5017(se.Data);
		if (this == null)
		{
			return;
		}
		gameObject.SetActive(true);
		LoadingAlert.HideAlarm();
		UpdateXiakeList();
		UpdateZhenxingXiake();
		UpdateHetiList(true);
		UpdateZhenxingHeti();
		
		// Each selected hero missing from the formation is sent in as a move from position 0,
		// meaning from outside the board. The actor hero always goes to slot 5, replacing list[4].
		// Others fill slots 1, 2, … in turn, and only they advance `index`. For selections [actor,
		// B, C] with none placed: actor→5, B→1, C→2. The local list changes only when each 5013
		// echo arrives.
		int index = 1;
		for (int i = 0; i < PipeisaiController.selfSelectList.Count; i++)
		{
			HeroInfo heroInfo = PipeisaiController.selfSelectList[i];
			if (!this.info.list.Contains(heroInfo.ID))
			{
				if (PipeisaiController.selfSelectList[i].HeroID == Global.ActorHeroID)
				{
					SocketManager.Send(5013, 
						(ushort)FormationType.PI_PEI_SAI,
						(ushort)0,
						heroInfo.ID, 
						(ushort)5,
						this.info.list[4], 
						Convert.ToByte(0),
						Convert.ToByte(0), 
						Convert.ToUInt64(0), 
						Convert.ToUInt64(0), 
						Convert.ToUInt64(0),
						Convert.ToUInt64(0));
				}
				else
				{
					SocketManager.Send(5013, 
						(ushort)FormationType.PI_PEI_SAI,
						(ushort)0,
						heroInfo.ID, 
						(ushort)index,
						this.info.list[index - 1], 
						Convert.ToByte(0),
						Convert.ToByte(0), 
						Convert.ToUInt64(0), 
						Convert.ToUInt64(0), 
						Convert.ToUInt64(0),
						Convert.ToUInt64(0));
					index++;
				}
			}
		}
	}
	
	/// <summary>
	/// Called every second by InvokeRepeating. The label shows the value before it is decremented,
	/// so it reads 30 down to 1, then stays at 0.
	/// </summary>
	private void RefreshTime()
	{
		if (this.isComplete)
		{
			if (PipeisaiController.isPVE)
			{
				statusLabel.text = string.Empty;
			}
			else
			{
				statusLabel.text = LanguageXml.GetLanguage("等待对手布置阵型（") + this.waitingTime + LanguageXml.GetLanguage("s）");
			}
		}
		else
		{
			statusLabel.text = LanguageXml.GetLanguage("请在") + this.waitingTime + LanguageXml.GetLanguage("s内布置好阵型");
		}
		if (this.waitingTime > 0)
		{
			this.waitingTime--;
			// Only the tick that takes the count from 1 to 0 can auto-confirm, and OnOkClick
			// ignores repeat calls once isComplete is set.
			if(this.waitingTime <= 0 && PipeisaiController.isPVE)//电脑模式下服务端不负责超时直接帮点确定
			{
				this.OnOkClick(null);
			}
		}
	}
	
	private void OnCmd_5013(BaseEvent e)
	{
		SocketEvent se = e as SocketEvent;
		Cmd_5013 cmd = new Cmd_5013(se.Data);
		if (cmd.Type == (uint)FormationType.PI_PEI_SAI)
		{
            // A position of 0 is outside the board. FromPos 0 only writes FromID into ToPos, ToPos
            // 0 only writes ToID into FromPos, and otherwise the two swap. Example: FromPos 2,
            // ToPos 7, FromID X, ToID Y gives list[1]=Y and list[6]=X.
            if (cmd.FromPos == 0)
            {
                this.info.list[Convert.ToInt32(cmd.ToPos - 1)] = cmd.FromID;
            }
            else if  (cmd.ToPos == 0)
            {
                this.info.list[Convert.ToInt32(cmd.FromPos - 1)] = cmd.ToID;
            }
            else
            {
                this.info.list[Convert.ToInt32(cmd.FromPos - 1)] = cmd.ToID;
                this.info.list[Convert.ToInt32(cmd.ToPos - 1)] = cmd.FromID;
            }
			
			// Keeps each HeroInfo.Index equal to its new slot: in the example above, X gets 7 and
			// Y gets 2.
			foreach (HeroInfo info in PipeisaiController.selfSelectList)
			{
				if (info.ID == cmd.FromID)
				{
					info.Index = Convert.ToInt32(cmd.ToPos);
				}
				if (info.ID == cmd.ToID)
				{
					info.Index = Convert.ToInt32(cmd.FromPos);
				}
			}
            // The redraw is deferred one frame and skipped if the panel was destroyed in the
            // meantime.
            Main.RunInNextFrame(() => 
            {
                if (this == null)
                {
                    return;
                }
			    UpdateZhenxingXiake();
            });
		}
	}
	
	private void OnCmd_5015(BaseEvent e)
	{
		SocketEvent se = e as SocketEvent;
		Cmd_5015 cmd = new Cmd_5015(se.Data);
		if (this == null)
        {
            return;
        }
        // Any result other than 1 is shown to the player as the command's own error text.
        if (cmd.Result != 1)
		{
			Alarm.Show(cmd.GetError());
		}
	}
	
	private void OnCmd_6722(BaseEvent e)
	{
		// Hiding and switching modules is deferred one frame, and the destroyed check skips it if
		// the panel is already gone.
		Main.RunInNextFrame(() => 
        {
            if (this == null)
            {
                return;
            }
            Hide();
            if (Global.IsDebug) Debug.Log("OnCmd_6722");
            ModuleManager.Show(ModuleEnum.UI_PIPEI_ENTER, 
               null, 
               hideOther:true
            );
        });
	}
	
	/// <summary>
	/// Replaces the controller's hero selections with copies of the server lists before switching
	/// to the enter module. The enemy list is kept only outside PVE.
	/// </summary>
	private void OnCmd_6737(BaseEvent e)
	{
		SocketEvent se = e as SocketEvent;
		Cmd_6737 cmd = new Cmd_6737(se.Data);
		List<HeroInfo> selfList = new List<HeroInfo>();
		List<HeroInfo> enemyList = new List<HeroInfo>();
		foreach (HeroInfo info in cmd.selfList)
		{
			selfList.Add(info);
		}
		foreach (HeroInfo info in cmd.enemyList)
		{
			enemyList.Add(info);
		}
		
		PipeisaiController.selfSelectList = selfList;
		if (!PipeisaiController.isPVE)
		{
			PipeisaiController.enemySelectList = enemyList;
		}
        Hide();
		ModuleManager.Show(ModuleEnum.UI_PIPEI_ENTER, 
           null, 
           hideOther:true);
	}
	
	private void OnstRetCompSkillOpEr_SC(BaseEvent e)
	{
		ProtoEvent pe = e as ProtoEvent;
		ProtoMsg.stRetCompSkillOpEr_SC msg = pe.GetData<ProtoMsg.stRetCompSkillOpEr_SC>();
		Main.RunInNextFrame(() =>
		{
			// Only equip operations are reported. A parameter error is dropped without a message,
			// and any code not listed shows nothing.
			if (msg.optype == ProtoMsg.CompSkillOpType.OP_COMPSKILL_EQUIP)
			{
				switch (msg.err_code)
				{
					case ProtoMsg.CompSkillOpError.COMPSKILL_ERR_PARAM:
						break;
					case ProtoMsg.CompSkillOpError.COMPSKILL_ERR_SYSTEM:
						Alarm.Show(LanguageXml.GetLanguage("服务器错误！"));
						break;
					case ProtoMsg.CompSkillOpError.COMPSKILL_ERROR_QAHERO:
						Alarm.Show(LanguageXml.GetLanguage("英雄品阶不够！"));
						break;
				}
			}
		});
	}
	
	private void OnstReqEquipCompSkill_CSC(BaseEvent e)
	{
		ProtoEvent pe = e as ProtoEvent;
		ProtoMsg.stReqEquipCompSkill_CSC msg = pe.GetData<ProtoMsg.stReqEquipCompSkill_CSC>();
		// The server echo of an equip or unequip is what changes `reinfid`; OnHetiClick itself
		// does not. The list is then redrawn without resetting its scroll position.
		if (msg.fmt == (uint)FormationType.PI_PEI_SAI)
		{
			if (msg.op == 0)	//取消
			{
				this.info.reinfid = 0;
			}
			else	//装备
			{
				this.info.reinfid = msg.skillid;
			}
			Main.RunInNextFrame(() =>
			{
				UpdateHetiList(false);
 				UpdateZhenxingHeti();
			});
		}
	}
	
	/// <summary>
	/// Press spawns a floating copy of the hero; release drops it onto whichever slot is under the
	/// pointer. Empty slots and a finished formation do not start a drag.
	/// </summary>
	private void OnZhenxingXiakePress(GameObject obj, bool pressed)
	{
		if (this.isComplete || obj == null || this == null)
		{
			return;
		}
		this.isPress = pressed;
		HeroGrid grid = obj.GetComponent<HeroGrid>();
		if (grid == null || grid.Info == null)
		{
			return;
		}
		if (this.isPress)
		{
			// The copy gets its own panel one depth above the skill list so it draws over it. It
			// starts at x=10000, off screen, until Update places it under the pointer.
			this.dragXiakeTransform = new GameObject().transform;
			this.dragXiakeTransform.gameObject.layer = LayerMask.NameToLayer("NGUI");
			this.dragXiakeTransform.parent = this.transform;
			this.dragXiakeTransform.localPosition = Vector3.zero;
			UIPanel panel = this.dragXiakeTransform.gameObject.AddComponent<UIPanel>();
			panel.depth = CommonUtil.GetComponent<UIPanel>(this.transform, "heti/Panel").depth + 1;
			
			this.dragXiakeGrid = HeroGrid.GetHeroGrid();
			this.dragXiakeGrid.Clear();
			this.dragXiakeGrid.Info = grid.Info;
			this.dragXiakeGrid.transform.parent = this.dragXiakeTransform.transform;
			this.dragXiakeGrid.transform.localPosition = new Vector3(10000, 0, 0);
			// 0.9 matches the slot grids, and 0.7 shrinks it further, giving 0.63 overall.
			this.dragXiakeGrid.transform.localScale = Vector3.one * 0.9f * 0.7f;
			NguiUtil.BringToTop(gameObject, dragXiakeGrid.gameObject);
		}
		else
		{
			GameObject.Destroy(this.dragXiakeTransform.gameObject);
			GameObject.Destroy(this.dragXiakeGrid);
			// Only the first slot hit receives the move. Slot numbers come from the "grid_N" name,
			// and a drop outside every slot sends nothing. Dropping on the hero's own slot still
			// sends a move with equal positions.
			foreach (Transform trans in this.zhenxingXiakeTransformList)
			{
				if (CommonUtil.HitTestScreenPoint(trans.gameObject, Input.mousePosition))
				{
					int index_1 = this.zhenxingXiakeGridList.IndexOf(grid) + 1;
					int index_2 = Convert.ToInt32(trans.name.Split(Split.SPLIT_UNDERLINE)[1]);
					SocketManager.Send(5013, 
						Convert.ToInt16(FormationType.PI_PEI_SAI),
						Convert.ToInt16(index_1), 
						grid.Info.ID, 
						Convert.ToInt16(index_2),
						this.info.list[index_2 - 1],
						Convert.ToByte(0),
						Convert.ToByte(0), 
						Convert.ToUInt64(0), 
						Convert.ToUInt64(0), 
						Convert.ToUInt64(0),
						Convert.ToUInt64(0));
					return;
				}
			}
		}
	}
	
	private void OnTagClick(GameObject obj)
	{
		int index = Convert.ToInt32(obj.name.Split(Split.SPLIT_UNDERLINE)[1]);
	}
	
	private void OnSkillClick(GameObject obj)
	{
		if (this.isComplete)
		{
			return;
		}
		ModuleManager.Show(ModuleEnum.UI_ACTOR_SKILL, FormationType.PI_PEI_SAI,hideOther:false);
	}
	
	/// <summary>
	/// Also called with null by RefreshTime. It greys and disables the skill and OK buttons so
	/// neither can fire again. PVE sends 6740 with a short value of 1; otherwise 40676 is sent with
	/// no payload.
	/// </summary>
	private void OnOkClick(GameObject obj)
	{
		if (this.isComplete)
		{
			return;
		}
		this.isComplete = true;
		NguiUtil.SetGrey(transform.Find("skillSprite").gameObject, true);
		CommonUtil.GetComponent<BoxCollider>(transform.Find("skillSprite"), string.Empty).enabled = false;
		NguiUtil.SetGrey(transform.Find("okSprite").gameObject, true);
		CommonUtil.GetComponent<BoxCollider>(transform.Find("okSprite"), string.Empty).enabled = false;
		if (PipeisaiController.isPVE)
		{
			ByteArray bytesSend2 = new ByteArray();
			bytesSend2.WriteUnsignedShort(1);
			SocketManager.Send(6740,bytesSend2);
			
		}
		else
		{
            SocketManager.Send(40676);
        }
	}
	
	/// <summary>
	/// Tag 2 shows the `heti` group and tag 3 the `chongwu` group. Both are first moved to x=-10000
	/// to hide them, and every tag button is reset to its unselected sprite.
	/// </summary>
	private void SwitchTag(int index)
	{
		if (currentTag == index)
		{
			return;
		}
		currentTag = index;
		for (int i = 2; i <= 3; i++)
		{
			transform.Find("button/tagSprite_" + i + "/Sprite_1").gameObject.SetActive(true);
			transform.Find("button/tagSprite_" + i + "/Sprite_2").gameObject.SetActive(false);
		}
		this.heti.localPosition = new Vector3(-10000, 0, 0);
		this.chongwu.localPosition = new Vector3(-10000, 0, 0);
		if (currentTag == 2)
		{
			transform.Find("button/tagSprite_2/Sprite_1").gameObject.SetActive(false);
			transform.Find("button/tagSprite_2/Sprite_2").gameObject.SetActive(true);
			this.heti.localPosition = new Vector3(0, 0, 0);
		}
		if (currentTag == 3)
		{
			transform.Find("button/tagSprite_3/Sprite_1").gameObject.SetActive(false);
			transform.Find("button/tagSprite_3/Sprite_2").gameObject.SetActive(true);
			this.chongwu.localPosition = new Vector3(0, 0, 0);
		}
	}
	
	/// <summary>
	/// Resizes the selection grid to the selected-hero count, then binds heroes to children in list
	/// order.
	/// </summary>
	private void UpdateXiakeList()
	{
		CheckHeroNum(this.xiakeGrid, PipeisaiController.selfSelectList.Count);
		for (int i = 0; i < PipeisaiController.selfSelectList.Count; i++)
		{
			HeroGrid grid = CommonUtil.GetComponent<HeroGrid>(this.xiakeGrid.GetChild(i), string.Empty);
			grid.Info = PipeisaiController.selfSelectList[i];
		}
	}
	
	/// <summary>
	/// Empty slots are cleared and show their placeholder sprite. Filled slots hide it and take the
	/// matching HeroInfo from the selection list.
	/// </summary>
	private void UpdateZhenxingXiake()
	{
		for (int i = 1; i <= 9; i++)
		{
			ulong heroID = this.info.list[i - 1];
			transform.Find("zhenxing/grid_" + i + "/Sprite").gameObject.SetActive(true);
			HeroGrid grid = this.zhenxingXiakeGridList[i - 1];
			
			if (heroID == 0)
			{
				grid.Clear();
			}
			else
			{
				foreach (HeroInfo heroInfo in PipeisaiController.selfSelectList)
				{
					if (heroInfo.ID == heroID)
					{
						grid.Info = heroInfo;
					}
				}
				transform.Find("zhenxing/grid_" + i + "/Sprite").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Adds children until the grid holds numChildren, or removes the first child until it does. A
	/// count equal to the current size changes nothing.
	/// </summary>
	private void CheckHeroNum(UIGrid grid, int numChildren)
	{
		int childDiff = numChildren - grid.GetChildList().Count;
		while (childDiff > 0)
		{
			HeroGrid newGrid = HeroGrid.GetHeroGrid();
			newGrid.Clear();
			grid.AddChild(newGrid.transform);
			newGrid.transform.localScale = Vector3.one * 0.75f;
			NguiUtil.BringToTop(gameObject, newGrid.gameObject);
			childDiff--;
		}
		while (childDiff < 0)
		{
			Transform trans = grid.GetChild(0);
			NguiUtil.RemoveGridChild(grid, trans);
			childDiff++;
		}
	}
	
	/// <summary>
	/// Entries are rebuilt with only skillid and qualv, so marking onfmt changes these copies and
	/// not the manager's list.
	/// </summary>
	private void UpdateHetiList(bool reset)
	{
		List<ProtoMsg.stCompSkillMsg> list = new List<ProtoMsg.stCompSkillMsg>();
		foreach (ProtoMsg.stCompSkillMsg msg in ReinforcementManager.GetList())
		{
			ProtoMsg.stCompSkillMsg msg2 = new ProtoMsg.stCompSkillMsg();
			msg2.skillid = msg.skillid;
			msg2.qualv = msg.qualv;
			list.Add(msg2);
		}
		foreach (ProtoMsg.stCompSkillMsg msg in list)
		{
			msg.onfmt = msg.skillid == this.info.reinfid;
		}
		// After sorting, the equipped skill comes first, then higher qualv, then lower skillid.
		// For example, {id 3 q2}, {id 1 q2}, {id 5 q4, equipped} sorts to 5, 1, 3.
		list.Sort(SortReinforcementInfo);
		
		CheckHetiNum(this.hetiGrid, list.Count);
		for (int i = 0; i < list.Count; i++)
		{
			ProtoMsg.stCompSkillMsg skill = list[i];
			ReinforcementGrid grid = CommonUtil.GetComponent<ReinforcementGrid>(this.hetiGrid.GetChild(i), 
				string.Empty);
			grid.Info = skill;
			UIEventListener.Get(grid.gameObject).onClick = this.OnHetiClick;
		}
		
		// With nothing equipped, the top entry (highest quality) is requested automatically. The
		// server echo then sets reinfid and triggers another redraw.
		if (this.info.reinfid == 0 && list.Count > 0)
		{
			ReinforcementGrid grid = CommonUtil.GetComponent<ReinforcementGrid>(this.hetiGrid.GetChild(0), 
				string.Empty);
			OnHetiClick(grid.gameObject);
		}
		if (reset)
		{
			CommonUtil.GetComponent<UIScrollView>(transform, "heti/Panel").ResetPosition();
		}
	}
	
	/// <summary>
	/// Always sends an equip request (op 1) for this formation type. Unequipping (op 0) is only
	/// received from the server, not sent from here.
	/// </summary>
	private void OnHetiClick(GameObject obj)
	{
		if (this.isComplete)
		{
			return;
		}
		ReinforcementGrid grid = obj.GetComponent<ReinforcementGrid>();
		ProtoMsg.stReqEquipCompSkill_CSC proto = new ProtoMsg.stReqEquipCompSkill_CSC();
		proto.fmt = (uint)FormationType.PI_PEI_SAI;
		proto.op = 0x01;
		proto.skillid = grid.Info.skillid;
		ProtoManager.Send(proto);
	}
	
	/// <summary>
	/// The name label is updated only when a skill is equipped. Clearing the grid leaves the label
	/// text as it was.
	/// </summary>
	private void UpdateZhenxingHeti()
	{
		if (this.info.reinfid == 0)
		{
			zhenxingHetiGrid.Clear();
		}
		else
		{
			ProtoMsg.stCompSkillMsg info = ReinforcementManager.GetInfo((int)this.info.reinfid);
			zhenxingHetiGrid.Info = info;
			hetiNameTxt.text = hetiTip + LanguageXml.GetLanguage("：") + zhenxingHetiGrid.SkillName;
		}
	}
	
	/// <summary>
	/// Works like CheckHeroNum, but also links each new item's UIDragScrollView to the skill list's
	/// scroll view, so dragging an item scrolls the list.
	/// </summary>
	private void CheckHetiNum(UIGrid grid, int numChildren)
	{
		int childDiff = numChildren - grid.GetChildList().Count;
		while (childDiff > 0)
		{
			ReinforcementGrid newGrid = ReinforcementGrid.GetReinforcementGrid();
			newGrid.gameObject.GetComponent<UIDragScrollView>().scrollView = this.scrollView;
			grid.AddChild(newGrid.transform);
			NguiUtil.BringToTop(grid.gameObject, newGrid.gameObject);
			newGrid.transform.localScale = Vector3.one * 0.7f;
			childDiff--;
		}
		while (childDiff < 0)
		{
			Transform trans = grid.GetChild(0);
			NguiUtil.RemoveGridChild(grid, trans);
			childDiff++;
		}
	}
	
	/// <summary>
	/// Orders by equipped first, then higher qualv, then lower skillid. It never returns 0, so two
	/// entries with the same skillid compare as 1 either way.
	/// </summary>
	private static int SortReinforcementInfo(ProtoMsg.stCompSkillMsg info_1, ProtoMsg.stCompSkillMsg info_2)
	{
		if (info_1.onfmt && !info_2.onfmt)
		{
			return -1;
		}
		if (!info_1.onfmt && info_2.onfmt)
		{
			return 1;
		}
		if (info_1.qualv > info_2.qualv)
		{
			return -1;
		}
		else if (info_1.qualv < info_2.qualv)
		{
			return 1;
		}
		else if (info_1.skillid < info_2.skillid)
		{
			return -1;
		}
		return 1;
	}
}
