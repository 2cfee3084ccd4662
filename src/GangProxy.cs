/// <summary>
/// Singleton that sends gang trial requests through SocketManager and turns the server's replies
/// into GangEvent dispatches or UI feedback. Setup must run before any reply can be handled, since
/// it registers the four socket command handlers and the protobuf message handler; Dispose removes
/// that same set. Each request method writes its arguments into a ByteArray in a fixed order and
/// sends them under one command number. Each handler parses its reply, then either dispatches a
/// named GangEvent, shows a failure popup, or opens a result panel. The latest parsed trial reply
/// is kept in trialModel.
/// </summary>
public class GangProxy : EventDispatcher
{
	private static GangProxy instance;
	private TrialModel trialModel;

	public GangProxy ()
	{
	}

	public static GangProxy Instance
	{
		get
		{
			// Created on first access and reused by every later call.
			if (instance == null)
				instance = new GangProxy ();
			return instance;
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Setup ()
	{
		SocketManager.AddCmdListener (6553u, OnTrialInfo);
		SocketManager.AddCmdListener (6551u, OnTrialReward);
		SocketManager.AddCmdListener (40659u, OnDistributionReward);
		SocketManager.AddCmdListener (6544u, OnSaodang);

		// Unlike the socket listeners above, this one is keyed by message type rather than by
		// command number.
		ProtoManager.AddMsgListener<ProtoMsg.slItemList> (OnTrialContributionInfo);
	}

	public void Dispose ()
	{
		SocketManager.RemoveCmdListener (6553u, OnTrialInfo);
		SocketManager.RemoveCmdListener (6551u, OnTrialReward);
		SocketManager.RemoveCmdListener (40659u, OnDistributionReward);
		SocketManager.RemoveCmdListener (6544u, OnSaodang);

		ProtoManager.RemoveMsgListener<ProtoMsg.slItemList> (OnTrialContributionInfo);
	}

	/// <summary>
	/// 获取激情挑战信息
	/// </summary>
	public void ReqTrialInfo ()
	{
		SocketManager.Send (6552u);
	}

	/// <summary>
	/// 领取激情挑战奖励
	/// </summary>
	public void ReqGetTrialReward (uint index)
	{
		ByteArray byteArray = new ByteArray ();
		byteArray.WriteUnsignedInt (index);
		
		SocketManager.Send (6550u, byteArray);
	}

	/// <summary>
	/// 挑战信息
	/// </summary>
	public TrialModel TrialModel
	{
		// Null until the first trial info reply arrives through OnTrialInfo.
		get { return trialModel; }
	}

	/// <summary>
	/// 获取激情挑战贡献值信息
	/// </summary>
	public void ReqTrialContributionInfo ()
	{
		SocketManager.Send (40657u);
	}

	/// <summary>
	/// 分配奖励
	/// </summary>
	public void ReqDistributionReward (ulong userId, int itemId)
	{
		ByteArray byteArray = new ByteArray();
		// The payload is the 64-bit user id followed by the item id as an unsigned int, so the
		// write order must not change.
		byteArray.WriteUnsignedLong (userId);
		byteArray.WriteUnsignedInt ((uint)itemId);
		
		SocketManager.Send (40658u, byteArray);
	}
	
	/// <summary>
	/// 请求保存激情挑战通关分数
	/// </summary>
	public void ReqSaveScore ()
	{
		// Integer arithmetic that multiplies before dividing, so truncation happens last; e.g.
		// bloodScore 100, blood 50, totalBlood 200 gives 100*50/200 = 25. Both totalBlood and
		// hurtValue must be nonzero.
		int score = SingletonInstance<GangTrialXml>.Instance.ScoreData.bloodScore * BattleAIManager.battleAnalysisData.blood / BattleAIManager.battleAnalysisData.totalBlood
			+ SingletonInstance<GangTrialXml>.Instance.ScoreData.roundTotalScore - BattleAIManager.battleAnalysisData.costRound * SingletonInstance<GangTrialXml>.Instance.ScoreData.roundCostScore
			+ SingletonInstance<GangTrialXml>.Instance.ScoreData.deadTotalScore - BattleAIManager.battleAnalysisData.deadHeroNum * SingletonInstance<GangTrialXml>.Instance.ScoreData.deadCostScore
			+ SingletonInstance<GangTrialXml>.Instance.ScoreData.hurtAddScore * BattleAIManager.battleAnalysisData.hurtPoint / SingletonInstance<GangTrialXml>.Instance.ScoreData.hurtValue;
			
		ByteArray byteArray = new ByteArray ();
		byteArray.WriteUnsignedInt ((uint)score);
		
		SocketManager.Send (6549u, byteArray); 
	}
	
	/// <summary>
	/// 请求扫荡
	/// </summary>
	public void ReqSaodang (int point, int fubenId)
	{
		ByteArray byteArray = new ByteArray ();
		byteArray.WriteUnsignedInt ((uint)point);
		byteArray.WriteUnsignedInt ((uint)fubenId);
		
		SocketManager.Send (6554u, byteArray);
	}
	
	
	
	#region 激情挑战 后端返回

	private void OnTrialInfo (BaseEvent be)
	{
		// Each reply replaces the whole model, and the event carries no payload, so listeners read
		// TrialModel.
		trialModel = new TrialModel (((SocketEvent)be).Data);
		
		DispatchEvent (new GangEvent ("BACK_TRIAL_INFO", null));
	}

	private void OnTrialReward (BaseEvent be)
	{
		ByteArray data = ((SocketEvent)be).Data;

		// The reply is an unsigned int index followed by one result byte, where 0 means success.
		uint index = data.ReadUnsignedInt ();
		uint result = data.ReadUnsignedByte ();

		if (result == 0)
			DispatchEvent (new GangEvent ("BACK_TRIAL_REWARD", index));
		else
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("领取失败！"), 1.5f);
	}

	private void OnTrialContributionInfo (BaseEvent be)
	{
		DispatchEvent (new GangEvent ("BACK_TRIAL_CONTRIBUTION_INFO", ((ProtoEvent)be).GetData<ProtoMsg.slItemList> ()));
	}

	private void OnDistributionReward (BaseEvent be)
	{
		DiscontributionModel model = new DiscontributionModel (((SocketEvent)be).Data);

		// On success the parsed model becomes the event payload; otherwise a popup shows for 1.5
		// seconds.
		if (model.isSuccess)
			DispatchEvent (new GangEvent ("BACK_TRIAL_DISTRIBUTION_REWARD", model));
		else
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("分配失败！"), 1.5f);
	}
	

	private void OnSaodang (BaseEvent be)
	{
		// The reply is wrapped in Cmd_6544 and passed to the panel instead of being dispatched as
		// an event.
		ModuleManager.Show (ModuleEnum.UI_GANG_TRIAL_RAIDS_RESULT_PANEL, new Cmd_6544 (((SocketEvent)be).Data), false);
	}
	
	#endregion
}
