/*
 * Turns server bubble notifications into on-screen bubble objects and sends the player's responses
 * back to the server. Setup creates a persistent parent object and registers the message handlers;
 * incoming bubbles go through Show, which queues them outside the city scene and displays them in
 * it. CreatePaopao loads a prefab, attaches a behaviour chosen by ActiveType and registers it by
 * ID in one of two dictionaries, one for bubbles on the general UI and one for bubbles in the box
 * module. The removal and visibility methods work over those dictionaries, and a static dispatcher
 * reports box bubbles being disposed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class PaopaoManager
{
	private static PaopaoManager instance;
	/// <summary>
	/// Bubbles shown on the general UI, keyed by bubble ID; an entry is added only once its prefab
	/// has finished loading.
	/// </summary>
	private Dictionary<ulong, BasePaopao> UIPaopaoList;
	/// <summary>
	/// Bubbles shown inside the box module, keyed by bubble ID, kept apart from the UI list so the
	/// same ID can exist in both.
	/// </summary>
	private Dictionary<ulong, BasePaopao> BoxPaopaoList;
	/// <summary>
	/// Holds bubbles that arrive outside the city scene, at most three of them, oldest first.
	/// </summary>
	private List<PaopaoModel> paopaoShowList = new List<PaopaoModel>();

	public bool isInPaopaoGroup;

	public uint CountTime;

	GameObject PaopaoParent;

	/// <summary>
	/// Creates the manager on first access; its dictionaries stay null until Setup runs.
	/// </summary>
	public static PaopaoManager Instance
	{
		get
		{
			if (instance == null)
				instance = new PaopaoManager();
			return instance;
		}
	}

	public void Setup()
	{
		UIPaopaoList = new Dictionary<ulong, BasePaopao>();
		BoxPaopaoList = new Dictionary<ulong, BasePaopao>();

		// The parent is kept across scene loads, so bubbles attached to it outlive scene changes.
		PaopaoParent = new GameObject();
		PaopaoParent.name = "PaopaoObj";
		PaopaoParent.layer = LayerMask.NameToLayer("NGUI");
		PaopaoParent.transform.localPosition = Global.GUIRootOffset;   
		UnityEngine.Object.DontDestroyOnLoad(PaopaoParent);

		ProtoManager.AddMsgListener<ProtoMsg.stNotifyBubble_SC>(OnGetPaopao);
		ProtoManager.AddMsgListener<ProtoMsg.stRetInGroup_SC>(OnInPaopaoGroup);
	}

	#region 事件

	/// <summary>
	/// Static, so listeners belong to the class rather than to the instance; RemovePaopao raises
	/// PAOPAO_DISPOSE through it.
	/// </summary>
	private static EventDispatcher _eventDispatcher = new EventDispatcher();

	public static bool HasEventListener(string type)
	{
		return (_eventDispatcher.HasEventListener(type));
	}

	public static void AddEventListener(string type, Action<BaseEvent> listener)
	{
		_eventDispatcher.AddEventListener(type, listener);
	}

	public static void RemoveEventListener(string type, Action<BaseEvent> listener)
	{
		_eventDispatcher.RemoveEventListener(type, listener);
	}

	public static void DispathcEvent(BaseEvent evt)
	{
		_eventDispatcher.DispatchEvent(evt);
	}

	#endregion

	private void OnInPaopaoGroup(BaseEvent e)
	{
		PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你已经加入了泡泡频道……"), 1.5f);
		this.isInPaopaoGroup = true;
	}

	public void Show(PaopaoModel info)
	{
		if (SceneManager.Instance.SceneType != SceneEnum.CITY)			//不是城镇，应该是战斗
		{
			// With three already queued, the oldest is dropped: queue A,B,C plus D becomes B,C,D.
			if (this.paopaoShowList.Count == 3)
				this.paopaoShowList.RemoveAt(0);
			this.paopaoShowList.Add(info);
		}
		else
		{
			int paopaoIsShow = SingletonInstance<SettingManager>.Instance.PaopaoIsShow;
			if (Global.IsDebug)
				Debug.Log(LanguageXml.GetLanguage("有泡泡啦~~~~") + info.Type + "|" + info.ActiveType + ":" + paopaoIsShow);
			// A setting value of 1 means the player has turned bubbles off, so the bubble is
			// neither queued nor shown.
			if (paopaoIsShow == 1)
				return;
			ShowPaopao(info);
		}
	}

	/// <summary>
	/// In the city scene, each queued bubble goes through Show in order, from the front of the
	/// queue, and is then taken off it.
	/// </summary>
	public void ShowList()
	{
		if (this.paopaoShowList.Count > 0)
		{
			while (this.paopaoShowList.Count > 0)
			{
				this.Show(this.paopaoShowList[0]);
				this.paopaoShowList.RemoveAt(0);
			}
		}
	}

	private void ShowPaopao(PaopaoModel info)
	{
		AppModule app = ModuleManager.GetModuleByType(ModuleEnum.UI_PAOPAO_BOX);
		bool isBoxShow = app != null;
		// Only system bubbles can go into the box, and only while the box module is open; all
		// other bubbles go to the UI list under PaopaoParent.
		if (info.Type == (uint)PaopaoTypeEnum.PAOPAO_TYPE_SYSTEM)
		{
			// These system types show their own tip text from PaopaoConfDict, looked up by
			// ActiveType. The other system types, including SPT_DOTA_START, show the generic
			// notice before loading.
			if (info.ActiveType >= (uint)SystemPaopaoTypeEnum.SPT_COUNTRY_WAR && info.ActiveType != (uint)SystemPaopaoTypeEnum.SPT_DOTA_START)
			{
				this.CreatePaopao(info, isBoxShow, (go) => 
				{
					// A null object means a bubble with this ID is already registered, so no tip
					// is shown and nothing is reparented.
					if (go == null)
						return;
					PaopaoConf PConf = SingletonInstance<ConfigManager>.Instance.PaopaoConfDict[(int)info.ActiveType];
					PopGetItem.ShowSimplePop(PConf.tips, 3.0f);
					if (isBoxShow)
					{
						go.transform.parent = app.transform;
						go.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
					}
					else
					{
						go.transform.parent = PaopaoParent.transform;
						go.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
					}
				} );
			}
			else
			{
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("你获得了一个有趣的传音泡泡，快去看看吧=^_^="), 3.0f);
				this.CreatePaopao(info, isBoxShow, (go) => 
				{
					if (go == null)
						return;
					if (isBoxShow)
					{
						go.transform.parent = app.transform;
						go.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
					}
					else
					{
						go.transform.parent = PaopaoParent.transform;
						go.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
					}
				} );
			}
		}
		else
		{
			this.CreatePaopao(info, false, (go) => 
			{
				if (go == null)
					return;
				go.transform.parent = PaopaoParent.transform;
				go.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
			} );
		}
	}

	public void TestShow(PaopaoModel info, bool isInbox)
	{
		this.CreatePaopao(info, isInbox, (go) => 
		{
			go.transform.parent = PaopaoParent.transform;
			go.GetComponent<UIPanel>().depth = ModuleManager.AlertDepth;
		} );
	}

	/// <summary>
	/// Converts the notify message into a model and passes it to Show, the same path TestPaopao
	/// uses.
	/// </summary>
	private void OnGetPaopao(BaseEvent e)
	{
		ProtoEvent evt = e as ProtoEvent;
		ProtoMsg.stNotifyBubble_SC msg = evt.GetData<ProtoMsg.stNotifyBubble_SC>();
		PaopaoModel info = new PaopaoModel(msg);
		this.Show(info);
	}

	public void CreatePaopao(PaopaoModel info, bool isInBox, Action<GameObject> onComplete)
	{
		// A duplicate ID in the target dictionary ends the call at once: onComplete receives null
		// and no prefab is loaded.
		if (isInBox)
		{
			if (BoxPaopaoList.ContainsKey(info.ID))
			{
				onComplete(null);
				return;
			}
		}
		else
		{
			if (UIPaopaoList.ContainsKey(info.ID))
			{
				onComplete(null);
				return;
			}
		}

		string name = string.Empty;
		// Prefab choice: ActiveType above GOLD, other than SPT_DOTA_START, uses the func prefab;
		// exactly GOLD uses the gold prefab; anything lower, or SPT_DOTA_START, uses the friend
		// prefab.
		if (info.ActiveType > (uint)ActiveTypeEnum.ACTIVE_TYPE_GOLD && info.ActiveType != (uint)SystemPaopaoTypeEnum.SPT_DOTA_START)
			name = "UI_Paopao_func";
		else if (info.ActiveType == (uint)ActiveTypeEnum.ACTIVE_TYPE_GOLD)
			name = "UI_Paopao_gold";
		else
			name = "UI_Paopao_friend";

        Main.Instance.StartLoad(name, (go, loadName) => 
        {
			Component.DontDestroyOnLoad(go);
			//挂脚本
			BasePaopao p = null;
			switch (info.ActiveType)
			{
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_FIGHT:
					p = go.AddComponent<FightPaopao>();
					break;
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_REVERGE:
					p = go.AddComponent<RevengePaopao>();
					break;
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_GOLD:
					p = go.AddComponent<GoldPaopao>();
					break;
				// The five values FUNC through FUNC+4 all share the NewFunPaopao behaviour.
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_FUNC:
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 1:
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 2:
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 3:
				case (uint)ActiveTypeEnum.ACTIVE_TYPE_FUNC + 4:
					p = go.AddComponent<NewFunPaopao>();
					break;
				default:
					p = go.AddComponent<BasePaopao>();
					break;
			}
			p.Info = info;
			p.IsInBox = isInBox;
			// Registration happens in the load callback, so the Contains checks report false until
			// loading completes.
			if (isInBox)
				BoxPaopaoList.Add(info.ID, p);
			else
				UIPaopaoList.Add(info.ID, p);

			onComplete(go);
		} );
	}

	#region 泡泡的控制

	public void ShowOrHidePaopaoOnUI(bool isShow)
	{
		using (var itr = UIPaopaoList.Values.GetEnumerator())
		{
			while (itr.MoveNext())
			{
				var p = itr.Current;
				if (p != null)
					p.gameObject.SetActive(isShow);
			}
		}
	}

	/// <summary>
	/// The bubble passed as _p is skipped and keeps its current visibility, so one box bubble can
	/// stay visible while the rest are hidden.
	/// </summary>
	public void ShowOrHidePaopaoInBox(bool isShow, BasePaopao _p)
	{
		using (var itr = BoxPaopaoList.Values.GetEnumerator())
		{
			while (itr.MoveNext())
			{
				var p = itr.Current;
				if (p != null && p != _p)
					p.gameObject.SetActive(isShow);
			}
		}
	}


	/// <summary>
	/// Disposes and destroys every bubble in the chosen dictionary, then empties it; the other
	/// dictionary is untouched.
	/// </summary>
	public void RemoveAll(bool IsInBox)
	{
		if (IsInBox)
		{
			using (var itr = BoxPaopaoList.Values.GetEnumerator())
			{
				while (itr.MoveNext())
				{
					var p = itr.Current;
					if (p != null)
					{
						p.Dispose();
						UnityEngine.Object.Destroy(p.transform.gameObject);
					}
				}
			}
			BoxPaopaoList.Clear();
		}
		else
		{
			using (var itr = UIPaopaoList.Values.GetEnumerator())
			{
				while (itr.MoveNext())
				{
					var p = itr.Current;
					if (p != null)
					{
						p.Dispose();
						UnityEngine.Object.Destroy(p.transform.gameObject);
					}
				}
			}
			UIPaopaoList.Clear();
		}
	}

	public void RemovePaopao(ulong id, bool IsInBox)
	{
		BasePaopao p;
		if (IsInBox)
		{
			// The ID must be present: the dictionary indexer throws KeyNotFoundException for an
			// unknown ID.
			p = BoxPaopaoList[id];
			BoxPaopaoList.Remove(id);
		}
		else
		{
			p = UIPaopaoList[id];
			UIPaopaoList.Remove(id);
		}

		if (p != null)
		{
			// The event carries a model with only ID set, and it is raised before Dispose, so
			// listeners receive it while the bubble still exists.
			PaopaoModel info = new PaopaoModel(null);
			info.ID = id;
			if (IsInBox)
				DispathcEvent(new PaopaoEvent(PaopaoEvent.PAOPAO_DISPOSE, info));
			p.Dispose();
			UnityEngine.Object.Destroy(p.transform.gameObject);
		}
	}

	public bool IsUIContainPaopao(ulong id)
	{
		return UIPaopaoList.ContainsKey(id);
	}

	public bool IsBoxContainPaopao(ulong id)
	{
		return BoxPaopaoList.ContainsKey(id);
	}

	#endregion

	public void HandlerPaopao(PaopaoModel pInfo, bool accept, string data, uint type, List<ulong> list = null)
	{
		ProtoMsg.stReqOptBubble_CS msg = new ProtoMsg.stReqOptBubble_CS();
		msg.bid = pInfo.ID;
		// opt 0 accepts and sends data; opt 1 rejects and always sends an empty string.
		if (accept)
		{
			msg.str_data = data;
			msg.opt = 0;
		}
		else
		{
			msg.str_data = string.Empty;
			msg.opt = 1;
		}
		msg.type = type;
		if (list != null)
		{
			foreach (var ul in list)
				msg.rev_list.Add(ul);
		}
		ProtoManager.Send(msg);

		// After sending, a reply to a person's bubble with a known sender also opens a private
		// chat, rebuilding the contact from the bubble's sender fields.
		if (data != string.Empty && pInfo.Type == (uint)PaopaoTypeEnum.PAOPAO_TYPE_PERSON && pInfo.SenderID != 0)
		{
			RelationInfo info = new RelationInfo(null);
			info.UserID = pInfo.SenderID;
			info.UserName = pInfo.SenderName;
			info.AvatarID = (int)pInfo.AvatarID;
			info.Level = (int)pInfo.LV;
			// Text already marked with TXT_TAG is sent as it is; anything else is prefixed with
			// VOICE_TAG.
			if ( data.IndexOf(VoiceManager.TXT_TAG) != -1 )
			{
				PrivateChatManager.Instance.ChatWithUser( info, data );
			}
			else
			{
				PrivateChatManager.Instance.ChatWithUser( info, VoiceManager.VOICE_TAG + data );
			}
			
		}
	}

	//测试专用
	public void TestPaopao(int bubble_type = (int)ActiveTypeEnum.ACTIVE_TYPE_FIGHT)
	{
		// Builds a notify message locally and routes it through Show as if it came from the
		// server.
		ProtoMsg.stNotifyBubble_SC msg = new ProtoMsg.stNotifyBubble_SC();
		msg.bid = 123466;
		msg.main_type = 2;
		msg.bubble_type = (uint)bubble_type; //6是挑战
		msg.str_data = LanguageXml.GetLanguage("[TXT]哈哈哈哈哈哈哈");
		msg.miss_time = 20;
		msg.charid = 1422293061613962596;
		msg.name = LanguageXml.GetLanguage("就是这个名字");
		msg.flag = 1;
		msg.data_1 = Global.ActorInfo.Level;
		msg.data_2 = Global.ActorInfo.Power;
		msg.is_resend = 1;
		msg.process = 1;
		msg.miss_time = 1496352827;
		msg.max = 1;
		PaopaoModel info = new PaopaoModel(msg);
		this.Show(info);
	}

	/// <summary>
	/// Resets all state: every registered bubble gets ManualDestroy, the three collections are
	/// emptied, the group flag is cleared and tips are hidden.
	/// </summary>
	public void Clear()
	{
		foreach (var item in UIPaopaoList)
			item.Value.ManualDestroy();
		foreach (var item in BoxPaopaoList)
			item.Value.ManualDestroy();
		UIPaopaoList.Clear();
		BoxPaopaoList.Clear();
		paopaoShowList.Clear();
		isInPaopaoGroup = false;

		PaopaoTipData.Instance.HideTips();
	}
}
