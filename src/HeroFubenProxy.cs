/*
 * Bridges the hero fuben socket commands to a static event dispatcher. AddCmdListener registers
 * one handler per reply command. Each handler builds a model from the SocketEvent payload and
 * publishes it as a HeroFubenEvent under a string type, so UI code subscribes through
 * AddEventListener rather than through the socket. The Request methods send the matching request
 * commands, most of them with no payload. Some handlers also keep the latest model in a field, and
 * the reward model is exposed so other code can read and clear it.
 */
using UnityEngine;

using System;

/// <summary>
/// 英雄副本数据管理
/// </summary>
public class HeroFubenProxy : SingletonInstance<HeroFubenProxy>
{
	/// <summary>
	/// Guards AddCmdListener and is true while the eight socket handlers are registered.
	/// </summary>
	private bool isAddListener = false;

	/// <summary>
	/// Latest hero fuben model, replaced each time command 6401 arrives.
	/// </summary>
	private HeroFubenModel _heroFubenModel;

	private uint _enterFubenResult;

	private HeroFubenRewardModel _heroFubenRewardModel;

	private HeroFubenRadarModel _radarModel;

	private HeroFubenResetModel _heroFubenResetModel;

	/// <summary>
	/// This is static, so every subscriber shares one dispatcher whatever the singleton instance,
	/// and all handlers below publish through it.
	/// </summary>
	private static EventDispatcher _eventDispatcher = new EventDispatcher();

	public void AddCmdListener()
	{
		// The flag makes repeated calls register each handler only once. RemoveCmdListener clears it,
		// so a later AddCmdListener call registers the handlers again.
		if(!isAddListener)
		{
			SocketManager.AddCmdListener(6401u, OnGetHeroFubenModel);
			SocketManager.AddCmdListener(6403u, OnGetEnterFubenResult);
			SocketManager.AddCmdListener(6405u, OnGetHeroFubenReward);
			SocketManager.AddCmdListener(6407u, OnGetRadarFubenResult);
			SocketManager.AddCmdListener(6409u, OnGetResetResult);
			SocketManager.AddCmdListener(6412u, OnGetRewardModel);
			SocketManager.AddCmdListener(6415u, OnGetFirstPassModel);
			SocketManager.AddCmdListener(40684u, OnGetFirstHeroModel);
			isAddListener = true;
		}
	}

	/// <summary>
	/// Removes every handler unconditionally and clears isAddListener.
	/// </summary>
	public void RemoveCmdListener()
	{
		SocketManager.RemoveCmdListener(6401u, OnGetHeroFubenModel);
		SocketManager.RemoveCmdListener(6403u, OnGetEnterFubenResult);
		SocketManager.RemoveCmdListener(6405u, OnGetHeroFubenReward);
		SocketManager.RemoveCmdListener(6407u, OnGetRadarFubenResult);
		SocketManager.RemoveCmdListener(6409u, OnGetResetResult);
		SocketManager.RemoveCmdListener(6412u, OnGetRewardModel);
		SocketManager.RemoveCmdListener(6415u, OnGetFirstPassModel);
		SocketManager.RemoveCmdListener(40684u, OnGetFirstHeroModel);
		isAddListener = false;
	}

    private void OnGetFirstHeroModel(BaseEvent evt)
    {
        // Handlers cast the event to SocketEvent and read its Data, and the model constructor
        // consumes its fields from that ByteArray in order.
        ByteArray data = (evt as SocketEvent).Data;
        HeroFubenFirstHeroModel model = new HeroFubenFirstHeroModel(data);

        DispathcEvent(new HeroFubenEvent("HeroFubenFirstHeroModel", model));
    }

	private void OnGetFirstPassModel(BaseEvent evt)
	{
		ByteArray data = (evt as SocketEvent).Data;
		HeroFubenFirstPassModel model = new HeroFubenFirstPassModel(data);

		DispathcEvent(new HeroFubenEvent("HeroFubenFirstPassModel", model));
	}

	private void OnGetRewardModel(BaseEvent evt)
	{
		ByteArray data = (evt as SocketEvent).Data;
		HeroFubenTotalRewardModel model = new HeroFubenTotalRewardModel(data);
		
		DispathcEvent(new HeroFubenEvent("HeroFubenTotalRewardModel", model));
	}

	//英雄副本数据模型
	private void OnGetHeroFubenModel(BaseEvent evt)
	{
		ByteArray data = (evt as SocketEvent).Data;
		_heroFubenModel = new HeroFubenModel(data);

		DispathcEvent(new HeroFubenEvent("HeroFubenModel", _heroFubenModel));
    }

	//英雄副本进入结果
	private void OnGetEnterFubenResult(BaseEvent evt)
	{
		ByteArray data = (evt as SocketEvent).Data;
		// The result is a single unsigned byte widened to uint, so it ranges from 0 to 255.
		_enterFubenResult = data.ReadUnsignedByte();

		DispathcEvent(new HeroFubenEvent("HeroFubenEnterResult", _enterFubenResult));
	}

    /// <summary>
    /// HeroFubenResultPanel sets this to null when it closes after a battle with enemyType 3, and
    /// OnGetHeroFubenReward replaces it with each new reply.
    /// </summary>
    public HeroFubenRewardModel heroFubenRewardModel
    {
        get { return _heroFubenRewardModel; }
        set { _heroFubenRewardModel = value; }
    }

	//获取英雄副本通关奖励
	private void OnGetHeroFubenReward(BaseEvent evt)
	{
		ByteArray data = (evt as SocketEvent).Data;
		_heroFubenRewardModel = new HeroFubenRewardModel(data);

		DispathcEvent(new HeroFubenEvent("HeroFubenRewardModel", _heroFubenRewardModel));
	}

	//扫荡
	private void OnGetRadarFubenResult(BaseEvent evt)
	{
		ByteArray data = (evt as SocketEvent).Data;
		_radarModel = new HeroFubenRadarModel(data);
		
		DispathcEvent(new HeroFubenEvent("HeroFubenRadarModel", _radarModel));
	}

	//重置
	private void OnGetResetResult(BaseEvent evt)
	{
		ByteArray data = (evt as SocketEvent).Data;
		_heroFubenResetModel = new HeroFubenResetModel(data);
		
		// Listeners must subscribe with the string "_heroFubenResetModel"; the other handlers use
		// their model class name as the type.
		DispathcEvent(new HeroFubenEvent("_heroFubenResetModel", _heroFubenResetModel));
	}

	/// <summary>
	/// 发送请求
	/// </summary>
	public void RequestHeroFubenModel()
	{
		SocketManager.Send(6410u);
	}

	//请求进入英雄副本
	public void RequestEnterFuben()
	{
		// A dead hero cannot enter: the waiting-for-fight flag is cleared, a popup shows for 1.5
		// seconds and no request is sent.
		if (PlayerManager.Instance.HeroPlayer.Info.IsDead)
		{
			PlayerManager.Instance.HeroPlayer.IsWaitingForFight = false;

			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("复活中"), 1.5f);
			
			return;
		}

		SocketManager.Send(6402u);
	}

	//发送英雄副本结果
	public void SendFubenResult(uint result)
	{
		// The cast keeps only the low byte, so 260 is sent as 4.
		SocketManager.Send(6404u, (byte)result);
	}

	//英雄副本扫荡
	public void RequestRadarFuben()
	{
		SocketManager.Send(6406u);
	}

	//英雄副本重置
	public void RequestResetFuben()
	{
		SocketManager.Send(6408u);
	}

	//通关奖励 请求
	public void RequestTotalRewardModel()
	{
		SocketManager.Send(6411u);
	}

	public void RequestFirstHeroModel(uint level)
	{
		// The level goes to SocketManager.Send as a uint payload, and the reply arrives as command
		// 40684.
		SocketManager.Send(40683u, level);
	}

	
	public static bool HasEventListener(string type)
	{
		return _eventDispatcher.HasEventListener(type);
	}
	public static void AddEventListener(string type, Action<BaseEvent> listener)
	{
		_eventDispatcher.AddEventListener(type, listener);
	}
	public static void RemoveEventListener(string type, Action<BaseEvent> listener)
	{
		_eventDispatcher.RemoveEventListener(type, listener);
	}
	/// <summary>
	/// Forwards to the shared dispatcher's DispatchEvent, and every socket handler above calls it
	/// right after building its model.
	/// </summary>
	public static void DispathcEvent(BaseEvent evt)
	{
		_eventDispatcher.DispatchEvent(evt);
	}
	
	/// <summary>
	/// Only the socket handlers are removed; listeners on the static dispatcher stay registered.
	/// </summary>
	public void Dispose()
	{
		RemoveCmdListener();
	}
}
