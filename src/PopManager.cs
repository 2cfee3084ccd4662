/*
 * Queues pop-ups (plain text, reward and loaded effect) and shows them one at a time. add2List
 * appends an entry and schedules showPop to run every frame through Main; showPop shows the head
 * entry whenever none is showing and stops its own per-frame calls once the queue is empty.
 * Setting IsPoping to false removes the head entry, which lets the next frame show the next one.
 * Separately, server notices of added items are shown at once, or held while a scene loads and
 * shown when the load completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;

public class PopManager
{
	private struct PopListCont
	{
		public PopType type;
		public object cont;
		public int musicID;
	}

	/// <summary>
	/// The head entry (index 0) is the one being shown while isPoping is true; it stays in the list
	/// until IsPoping is set to false.
	/// </summary>
	private List<PopManager.PopListCont> popList = new List<PopManager.PopListCont>();
	private int currentEffectID;
	private List<ItemInfo> itemList;
	private bool isPoping;
	private static PopManager _instance;

	/// <summary>
	/// Clearing through this property is what dequeues a finished pop-up; Reset and ClearEffect
	/// write the field directly so nothing is removed.
	/// </summary>
	public bool IsPoping
	{
		get
		{
			return this.isPoping;
		}
		set
		{
			this.isPoping = value;
			if (!this.isPoping && this.popList.Count > 0)
			{
				this.popList.RemoveAt(0);
			}
		}
	}

	public static PopManager Instance
	{
		get
		{
			if (PopManager._instance == null)
			{
				PopManager._instance = new PopManager();
			}
			return PopManager._instance;
		}
	}

	public void add2List(PopType type, object data, int musicID = 0)
	{
		this.popList.Add(new PopManager.PopListCont
		{
			type = type,
			cont = data,
			musicID = musicID
		});
		this.beginShowPop();
	}

	/// <summary>
	/// Setup must have run for the item notices to arrive; Reset only empties the pop-up queue and
	/// leaves those listeners in place.
	/// </summary>
	public void Reset()
	{
		this.popList.Clear();
		this.isPoping = false;
	}

	public void ClearEffect()
	{
		List<PopManager.PopListCont> list = new List<PopManager.PopListCont>();
		// Computed before filtering, because the filtered list no longer holds the effect that may
		// be on screen.
		bool effectOnScreen = this.isPoping && this.popList.Count > 0 && this.popList[0].type == PopType.EffectPop;
		for (int i = 0; i < this.popList.Count; i++)
		{
			if (this.popList[i].type != PopType.EffectPop)
			{
				list.Add(this.popList[i]);
			}
		}
		this.popList = list;
		// The effect that was showing has already been filtered out, so the flag is reset directly
		// rather than through IsPoping, which would drop the next entry too.
		if (this.popList.Count > 0 && effectOnScreen)
		{
			this.isPoping = false;
		}
	}

	private void beginShowPop()
	{
		// Cancelling before registering pairs each add2List call with one fresh showPop
		// registration.
		Main.CancelRunInUpdate(new Action(this.showPop));
		Main.RunInUpdate(new Action(this.showPop));
	}

	private void showPop()
	{
		if (this.popList.Count > 0)
		{
			if (!this.isPoping)
			{
				PopManager.PopListCont popListCont = this.popList[0];
				switch (popListCont.type)
				{
				case PopType.TxtPop:
					this.isPoping = true;
					PopGetItem.ShowSimplePop(this.popList[0].cont as string, 1.5f);
					break;
				case PopType.Rewardpop:
					this.isPoping = true;
					PopGetItem.ShowPopItem(this.popList[0].cont as string);
					break;
				case PopType.EffectPop:
					this.isPoping = true;
					this.showEffectInPop(this.popList[0]);
					break;
				// Entries of any other type are dropped without being shown.
				default:
					this.popList.RemoveAt(0);
					break;
				}
			}
		}
		else
		{
			Main.CancelRunInUpdate(new Action(this.showPop));
		}
	}

	private void showEffectInPop(PopManager.PopListCont effect)
	{
		if (effect.musicID > 0)
		{
			SingletonInstance<SoundManager>.Instance.Play(effect.musicID, false, 0f, 0f, null, false, false, 2);
		}
		// The content must be a numeric string; it is both the effect ID and the name of the asset
		// to load.
		this.currentEffectID = int.Parse(effect.cont as string);
		Main.Instance.StartLoad(this.currentEffectID.ToString(), delegate(GameObject go, string s)
		{
			if (SceneManager.Instance.Scene != null)
			{
				go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				NguiParticle particle = go.GetComponent<NguiParticle>();
				// The pop-up counts as showing until the particle's Duration has elapsed.
				Main.Instance.StartCoroutine(this.EffectOver(particle.Duration));
			}
			else
			{
				// With no scene to attach to, the effect is skipped and the queue moves on at
				// once.
				this.IsPoping = false;
			}
		});
	}

	private IEnumerator EffectOver(float time)
	{
		yield return new WaitForSeconds(time);
		this.IsPoping = false;
		// Only this one effect ID also notifies TaskManager when it finishes.
		if (this.currentEffectID == 300107)
		{
			TaskManager.Instance.EffectOver();
		}
		yield break;
	}

	public void Setup()
	{
		ProtoManager.AddMsgListener<stNotifyItemAddInfo_SC>(new Action<BaseEvent>(this.OnGetNotifyItemListInfo));
		SceneManager.Instance.AddEventListener("SceneEvent_LoadComplete", new Action<BaseEvent>(this.OnLoadComplete));
	}

	public void Clear()
	{
		this.Reset();
	}

	private void OnGetNotifyItemListInfo(BaseEvent e)
	{
		ProtoEvent protoEvent = (ProtoEvent)e;
		stNotifyItemAddInfo_SC data = protoEvent.GetData<stNotifyItemAddInfo_SC>();
		this.itemList = new List<ItemInfo>();
		foreach (stNotifyItem notifyItem in data.items)
		{
			ItemInfo itemInfo = new ItemInfo(null);
			itemInfo.ID = (int)notifyItem.type_id;
			itemInfo.Count = (int)notifyItem.add_num;
			this.itemList.Add(itemInfo);
		}
		// While a scene is loading the list is kept for OnLoadComplete; a second notice during the
		// same load replaces it.
		if (this.itemList.Count > 0 && !SceneManager.Instance.IsStartLoading)
		{
			if (SceneManager.Instance.SceneType == SceneEnum.CITY)
			{
				ItemAlert.Show(this.itemList);
			}
			else
			{
				PopGetItem.ShowMutiItemsPop(this.itemList, true);
			}
			this.itemList = null;
		}
	}

	private void OnLoadComplete(BaseEvent be)
	{
		if (this.itemList != null && this.itemList.Count > 0)
		{
			ItemAlert.Show(this.itemList);
			this.itemList = null;
		}
	}
}
