/*
 * Drives the player's own character on top of Role. It gates movement through a block flag, jump
 * state and team state, and toggles the on-screen joystick on those changes. Setting
 * TargetMapObject starts an Interactive call at once, and WalkEnd later calls RealInteractive and
 * clears the target. Update periodically copies the transform into Info and sends the position
 * through PlayerManager. Team links are rebuilt from Info's team fields on "updateTeam" and
 * player-add events, and wait on "addPlayerComplete" while the partner's model is not loaded. Init
 * registers these listeners and Destroy removes them.
 */
using UnityEngine;

/// <summary>
/// 英雄主角实体
/// </summary>
public class Hero : Role
{
	/// <summary>
	/// Object the hero is heading to. It is consumed by WalkEnd, or by JumpEnd after a successful
	/// jump.
	/// </summary>
	private BaseMapObject targetMapObject;
	private int targetNpcId;
	private int targetBuildId;
	private int targetMapId;
	private bool isTracking;

	/// <summary>
	/// Walk target remembered when Walk runs before GameObject exists. InitAI replays it once the
	/// object is built.
	/// </summary>
	private Transform walkTarget;

	/// <summary>
	/// True from Jump until JumpEnd. While it is set, Stand does nothing and JumpDown is allowed.
	/// </summary>
	private bool isJumping;

	private JoystickController joystick;
	private bool isWaitingForFight = false;
	private FootSteps footSteps;
	private Bounds bounds;
	/// <summary>
	/// While true, the TargetMapObject setter ignores new values. Block and Die set it.
	/// </summary>
	private bool isBlock;

	private bool isDead;
	private bool isReady;
	private bool isTeamReady;

	private Vector3 targetPos = Vector3.zero;

	private int maxSyncMoveGap = 60;//同步英雄位置最大间隔帧数
    /// <summary>
    /// InitAI resets this to maxSyncMoveGap, so the first Update after spawning already meets the
    /// threshold and syncs as soon as the position differs from Info.
    /// </summary>
    private int currentSyncMoveCount = 15;//当前帧数
	private bool isNeedSyncMove = true;

	/// <summary>
	/// Used as the initial radius and as the collider radius when
	/// TurnCharacterControllerRadius(true) is called.
	/// </summary>
	private float standardRadius = 1.6f;//英雄信息标准半径
	
	/// <summary>
	/// 组队资料是否整理好
	/// </summary>
	public bool IsTeamReady
	{
		get{ return isTeamReady; }
		// The event fires only on assignments of true through this property. ClearStats and
		// Destroy write the field directly and raise nothing.
		set
		{
			isTeamReady = value;
			if(isTeamReady)
				PlayerManager.Instance.DispatchEvent(new SceneEvent("heroTeamReady"));
		}
	}

	public Hero ()
	{
		this.radius = standardRadius;
		this.IsNeedCheckDeactiveByDis = false; //英雄主角是不需要deactive
		this.IsHero = true;
	}

	/// <summary>
	/// 清理，并且删除自己
	/// 下线在线角色用的
	/// </summary>
	public void ClearStatsAndDestroy()
	{
		// State is cleared first. Destroy then runs only when info exists, and nulling it keeps a
		// second call from destroying again.
		ClearStats();

		if(this._mapObjectInfo != null)
		{
			this.Destroy();
			this._mapObjectInfo = null;
		}
	}

	/// <summary>
	/// 清理所有状态
	/// </summary>
	public void ClearStats()
	{
		this.isTracking = false;
		this.TargetBuildId = 0;
		this.TargetMapObject = null;
		this.TargetNpcId = 0;
		this.isNeedSyncMove = true;
		this.isWaitingForFight = false;

		this.isBlock = false;
		this.isDead = false;
		this.isJumping = false;

		// Written to the field directly, bypassing the IsTeamReady setter, so no heroTeamReady
		// event is sent.
		this.isTeamReady = false;
	}

	public bool IsReady
	{
		get { return this.isReady; }
		set
		{
			this.isReady = value;
		}
	}

	public override bool IsTeamMember
	{
		get
		{
			return base.IsTeamMember;
		}
		set
		{
			// Acts only on a real change. A member hides the joystick and shows it again on
			// leaving, so repeated assignments do not toggle it.
			if (base.IsTeamMember != value)
			{
				base.IsTeamMember = value;
				if (IsTeamMember)
				{
					MoveJoystick.Hide();
				}
				else
				{
					MoveJoystick.Show();
				}
			}
		}
	}

	/// <summary>
	/// 隐藏影子
	/// </summary>
	public void HideShadow()
	{
		if(this.shadow != null)
		{
			this.shadow.SetActive(false);
		}
	}
	/// <summary>
	/// 显示影子
	/// </summary>
	public void ShowShadow()
	{
		if(this.shadow != null)
		{
			this.shadow.SetActive(true);
		}
	}

	/// <summary>
	/// 移动速度
	/// </summary>
	public override float Speed
	{
		get
		{
			// With a path controller present, the setter's value is not what this returns; InitAI
			// copies the controller's Speed into the field.
			if (this.AStarController != null) return this.AStarController.NormalSpeed;
			return this.speed;
		}
		set
		{
			this.speed = value;
		}
	}

	/// <summary>
	/// 是否阻塞
	/// </summary>
	public bool IsBlock{
		get{return this.isBlock;}
		set{this.isBlock = value;}
	}


	public Bounds Bounds
	{
		get{ return bounds; }
		set{ bounds = value; }
	}

	/// <summary>
	/// 是否等待战斗中
	/// </summary>
	public bool IsWaitingForFight
	{
		get { return this.isWaitingForFight; }
		set {
			// Same change-only joystick toggle as IsTeamMember. Both drive the same MoveJoystick,
			// so whichever changes last decides its visibility.
			if(isWaitingForFight!=value)
			{
				isWaitingForFight =value;
				if(isWaitingForFight)
				{
					MoveJoystick.Hide();
				}
				else
				{
					MoveJoystick.Show();
				}
			}
		}
	}

	/// <summary>
	/// 跳中
	/// </summary>
	public bool IsJumping
	{
		get { return this.isJumping; }
		set { this.isJumping = value; }
	}

	public bool IsNeedSyncMove {
		get { return this.isNeedSyncMove; }
		set { this.isNeedSyncMove = value; }
	}

	public void Jump(Vector3 target)
	{
		// Stops path movement first so the controller does not steer the hero during the jump. The
		// timer swaps to the looping action after 0.7 seconds unless JumpDown clears it.
		this.AStarController.canMove = false;
		this.AStarController.StopPath();
		this.isJumping = true;
		this.ActionType = 804;
        SetTimeout.Start(this.PlayJumpLoopAction, 0.7f);

		//跳跃方向,当跳跃中断的时候用
		Vector3 dif = target - this.GameObject.transform.position;
		Quaternion rotation = Quaternion.LookRotation(dif);
		Vector3 t = rotation.eulerAngles;

		//只允许围绕Y转身
		t.z = 0;
		t.x = 0;//角色不随着视角方向产生x轴与z轴的偏移 
		rotation = Quaternion.Euler(t);
		this.GameObject.transform.rotation = rotation;

		this.InitEffect(200151, 1, this.GameObject.transform.position, 
			Quaternion.identity, this.GameObject.layer);

		//隐藏影子
		this.HideShadow();
	}

	private void PlayJumpLoopAction()
	{
		this.ActionType = 304;
	}

	/// <summary>
	/// 跳落
	/// </summary>
	public void JumpDown()
	{
		// Runs once per jump: a second call finds ActionType already 805 and skips, and without
		// isJumping nothing happens.
		if (this.ActionType != 805 && this.isJumping)
		{
			SetTimeout.Clear(PlayJumpLoopAction);
			this.ActionType = 805;
			this.InitEffect(200152, 0.6f, this.GameObject.transform.position, Quaternion.identity, this.GameObject.layer);

			//显示影子
			this.ShowShadow();
		}
	}

	/// <summary>
	/// Ignored unless a jump is in progress. Success interacts with the current target; failure
	/// turns off tracking instead.
	/// </summary>
	public void JumpEnd(bool isSucess)
	{
		if (this.isJumping)
		{
			this.isJumping = false;
			this.ActionType = 101;

			if (isSucess)
			{
				if (this.targetMapObject != null) this.targetMapObject.Interactive();
			}
			else
			{
				this.isTracking = false;
			}
		}
	}
	
	public override float Default_interactive_dis
	{
		get
		{
			// Uses the target's interaction distance while a target other than the hero itself is
			// set, otherwise this object's own value.
			if (this.targetMapObject != null && this.targetMapObject != this)
				return this.targetMapObject.Default_interactive_dis;
			return this.default_interactive_dis;
		}
	}

	/// <summary>
	/// 动作名称
	/// </summary>
	public override int ActionType
	{
		get { return this.actionType; }
		set
		{
			base.ActionType = value;
		}
	}
	public override MapObjectInfo Info
	{
		get
		{
			return this._mapObjectInfo;
		}
		set
		{
			// Init runs before the action is set, because Init registers the Info listeners that
			// team handling relies on.
			this._mapObjectInfo = value;
			this.Init();
			this.ActionType = 101; //设定为默认为站立状态，资源的数据那边是写不进去的
		}
	}



	public BaseMapObject TargetMapObject
	{
		get { return this.targetMapObject; }
		set 
		{
			// Ignored while blocked or when the same object is assigned again. Null clears the
			// target without other side effects.
			if(this.targetMapObject != value && !this.isBlock )
			{
				this.targetMapObject = value;
				if (this.targetMapObject != null)
				{
					// Clears jump trigger cooldown, forces the target visible and stops distance
					// deactivation until WalkEnd turns it back on, then starts interaction.
					SceneManager.Instance.MapScene.ClearJumpTrigerCD();
					this.targetMapObject.Show(true);
					this.targetMapObject.IsNeedCheckDeactiveByDis = false;
					this.targetMapObject.Interactive();
				}
			}
		}
	}
	
	/// <summary>
	/// 走向目标点
	/// </summary>
	public Vector3 TargetPos
	{
		get { return this.targetPos; }
		set { this.targetPos = value; }
	}
	
	/// <summary>
	/// 目标建筑id
	/// </summary>
	public int TargetBuildId
	{
		get { return this.targetBuildId; }
		set { this.targetBuildId = value; }
	}

	/// <summary>
	/// 目标npc id
	/// </summary>
	public int TargetNpcId
	{
		get { return this.targetNpcId; }
		set { this.targetNpcId = value; }
	}

	/// <summary>
	/// 目标地图id
	/// </summary>
	public int TargetMapId
	{
		get { return this.targetMapId; }
		set { this.targetMapId = value; }
	}

	/// <summary>
	/// 是否开启追踪
	/// </summary>
	public bool IsTracking
	{
		get { return this.isTracking; }
		set { this.isTracking = value; }
	}

	/// <summary>
	/// 开关当前astar
	/// </summary>
	public void TurnAstar(bool isOpen)
	{
		// The Unity object check is false for a missing or destroyed controller, and then nothing
		// is changed.
		if(this.AStarController)
		{
            if(isOpen)
            {
                this.AStarController.canMove = true;        
            }
            else
            {
                this.AStarController.canMove = false;
                this.AStarController.StopPath();
            }
		}
	}

	/// <summary>
	/// 修改人的碰撞
	/// </summary>
	public void TurnCharacterControllerRadius(bool isOpen)
	{
		// Open uses standardRadius (1.6); closed uses the capsule collider's radius. Center and
		// height are identical in both, and nothing is written when the radius already matches.
		if(this.characterController)
		{
			if(isOpen)
			{
                if (this.characterController.radius != this.standardRadius)
                {
                    this.characterController.center = new Vector3(0, 1.6f, 0);
                    this.characterController.radius = this.standardRadius;// 1.6f;
                    this.characterController.height = 3.6f;
                }
			}
			else 
			{
                if (this.characterController.radius != this.CapsuleCollider.radius)
				{
                    this.characterController.center = new Vector3(0, 1.6f, 0);
					this.characterController.radius = this.CapsuleCollider.radius;
					this.characterController.height = 3.6f;
				}
			}
		}
	}
	
	protected override void AddAIAndSetSpawnPos()
	{
		this.InitAI();
		this.SetSpawnPosByLinecast(this.Position, 0);
	}

	/// <summary>
	/// ai都放这里
	/// </summary>
	protected override void InitAI()
	{
		// Order matters: the hero registers with PlayerManager and gets joystick and footsteps
		// before a deferred walk replays, and "addHero" is dispatched only after speed and repath
		// rate are set.
		base.InitAI();
		PlayerManager.Instance.Hero = this.GameObject;
		this.joystick = this.mapObject.AddComponent<JoystickController>();
		this.joystick.RolePlayer = this;
		this.footSteps = this.GameObject.AddComponent<FootSteps>();
		this.footSteps.Hero = this;
		this.footSteps.IsPlayFootSound = true;

		if(this.eventActor)
		{
	       this.eventActor.enabled = false;	                   
		}

		// A Walk requested before the GameObject existed is run now.
		if(this.walkTarget != null)
		{
			this.Walk(this.walkTarget);
		}
		//计算同步位置与服务器起点间隔帧数
		this.currentSyncMoveCount = this.maxSyncMoveGap;
		//速度
		this.speed = this.AStarController.Speed;
		//设置寻路频率 更快推动
		this.AStarController.repathRate = 0.5f;
		PlayerManager.Instance.DispatchEvent(new SceneEvent("addHero"));}

	/// <summary>
	/// Inits the name.
	/// </summary>
	protected override void InitName()
	{
		base.InitName();
		this.nameLabel.name = "Hero";
		this.nameLabel.effectColor = Color.black;
		MainHeroHead.Instance.UpdateNameAndLevel();

		// Copies the account user name into the hero info when that info exists.
		if (Global.ActorHeroInfo != null) Global.ActorHeroInfo.Name = Global.ActorInfo.UserName;
	}

	protected override void LoadComplete(GameObject go, string name)
	{
		// Team linking is retried once the model has loaded, since partners linked earlier may
		// have waited on it.
		base.LoadComplete(go, name);

		this.OnUpdateTeamInfo(null);
		this.OnCheckTeam(null);
	}

	public override void Walk(Transform target, bool isForce = false)
	{
		// Without a GameObject the target is only stored for InitAI. With one, path movement is
		// enabled and the collider is shrunk to the capsule radius before the base walk.
		if (this.GameObject)
		{
			if(this.IsCanWalk(isForce))
			{
				this.walkTarget = null;
				this.TurnAstar(true);
				this.TurnCharacterControllerRadius(false);
				base.Walk(target);
				this.AStarController.IsStopByDistance = true;
			}
		}
		else
		{
			this.walkTarget = target;
		}
	}

	public override void WalkEnd()
	{
		base.WalkEnd();

		// 走到目的地才进行任务触发
		if(this.TargetMapObject != null)
		{
			//interactive 后看看距离是否足够进行交互，如果足够则交互，否则回到站立
			//需要开启检测，否则进入了不会TRIGER
			this.TargetMapObject.IsNeedCheckDeactiveByDis = true;
			this.TargetMapObject.RealInteractive();
			this.TargetMapObject = null;
		}
	}

	//英雄的旋转角度
	protected override Quaternion Rotation
	{
		get
		{
			// A non-identity rotation stored in Info, which Update keeps current, takes precedence
			// over the base rotation.
			if(this.Info.rotation != Quaternion.identity)
			{
				return this.Info.rotation;
			}
			else
			{
				return base.Rotation;
			}
		}
	}

	public override void Stand()
	{
		// Skipped mid-jump so a jump animation is not cut. Otherwise it also stops path searching,
		// not just movement.
		if (!this.isJumping)
		{
			this.ActionType = 101;
			if ( this.AStarController != null)
			{
				this.AStarController.canMove = false;
				this.AStarController.canSearch = false;
				this.AStarController.StopPath();
			}
			this.IsAstarWalking = false;
		}
	}

	/// <summary>
	/// 立即显示
	/// </summary>
	public override void Show(bool isForce = false)
	{
		base.Show(isForce);
	}


	protected override void Update()
	{
		base.Update();

		this.currentSyncMoveCount++;
		// Example with maxSyncMoveGap 60: after a sync the counter is 0, so the next send is at
		// least 60 Update calls later. A standing hero sends nothing. IsNeedSyncMove false
		// suppresses all sends.
		if (this.currentSyncMoveCount >= this.maxSyncMoveGap && this.GameObject != null && this.Info.position != this.GameObject.transform.position  && this.isNeedSyncMove)
		{
			this.currentSyncMoveCount = 0;
			this.Info.position = this.GameObject.transform.position;
			this.Info.rotation = this.GameObject.transform.rotation;
			PlayerManager.Instance.SyncHeroMove(Info.position.x, Info.position.y, Info.position.z);
		}

	}

	/// <summary>
	/// 创建动作管理器
	/// </summary>
	protected override void InitEventActorManager()
	{
		// Hero不需要创建动作管理器
	}

	protected override void Init()
	{
		base.Init();
		// Team state follows "updateTeam" on the hero's own Info and any player being added to the
		// scene.
		this.Info.AddEventListener("updateTeam", OnUpdateTeamInfo);
		
		PlayerManager.Instance.AddEventListener("addPlayer", OnCheckTeam);
		PlayerManager.Instance.AddEventListener("addPlayerALL", OnCheckTeam);
	}

	//检查英雄之间队长队员关系，确保队员关注队长的存在
	//退队与进队位置错位一，是因为退队是队伍内两人的关系改变
	//进队是两队的关系改变，所以需要检测模型是否加载,找回组队对象
	//并且防止了在线英雄优先读取进queue之后的英雄导致队伍信息缺失
	private void OnCheckTeam(BaseEvent obj)
	{
		// Re-runs team linking when the leader lacks its member or the member lacks its leader.
		// Otherwise both sides are linked and the team is marked ready.
		if (this.Info.IsInTeam)
		{
			if (this.Info.IsTeamLeader && this.Info.teamMemberID > 0 && this.TeamMember == null)
			{
				//找回自己的组队对象
				this.OnUpdateTeamInfo(null);
			}
			else if (this.Info.IsTeamMember && this.TeamLeader == null)
			{
				this.OnUpdateTeamInfo(null);
			}
			else
			{
				this.IsTeamReady = true;
			}
		}
	}

	public override void Destroy()
	{
		//加人的回调清理
		if (this.TeamLeader != null) this.TeamLeader.Info.RemoveEventListener("addPlayerComplete", onCheckTeamMemberPosition);
		if (this.TeamMember != null) this.TeamMember.Info.RemoveEventListener("addPlayerComplete", onCheckTeamLeaderPosition);

		base.Destroy();

		PlayerManager.Instance.RemoveEventListener("addPlayerALL", OnCheckTeam);
		PlayerManager.Instance.RemoveEventListener("addPlayer", OnCheckTeam);
		this.Info.RemoveEventListener("updateTeam", OnUpdateTeamInfo);

		// A pending jump-loop timer would otherwise fire on a destroyed hero.
		SetTimeout.Clear(PlayJumpLoopAction);
		this.isBlock = false;
		this.isJumping = false;
		this.isDead = false;
		this.isReady = false;

		this.isTeamReady = false;
	}

	private void ClearTeamMember()
	{
		// Drops the member link when the member's UserID no longer matches teamMemberID or the ID
		// is 0, and resets that player's team flags.
		if (this.TeamMember != null)
		{
			if (this.TeamMember.Info.UserID != this.Info.teamMemberID || this.Info.teamMemberID == 0)
			{
				this.TeamMember.IsTeamMember = false;
				this.TeamMember.IsTeamLeader = false;
				this.TeamMember.TeamLeader = null;
				this.TeamMember = null;
			}
		}
	}

	private void OnUpdateTeamInfo(BaseEvent obj)
	{
		// 组队信息更新
		if (this.Info.IsInTeam)
		{
			if (this.Info.IsTeamLeader)
			{
				this.UpdateTeamLeader();
			}
			else if (this.Info.IsTeamMember)
			{
				this.UpdateTeamMember();
			}
		}
		else
		{
			this.IsTeamLeader = false;
			this.IsTeamMember = false;

			//社妹对象设定
			if (this.TeamLeader != null)
			{
				this.TeamLeader.Info.RemoveEventListener("addPlayerComplete", onCheckTeamMemberPosition);
				this.TeamLeader.IsTeamLeader = false;
				this.TeamLeader = null;
			}

			//取消队员对应拥有性
			if (this.TeamMember != null)
			{
				//检查对方对自己的依存性
				//应该是对方退队
				//对队队员可能已经被从场景中删除了  导致识姐被删除 所以为空的情况该处理
				this.TeamMember.Info.AddEventListener("addPlayerComplete", onCheckTeamLeaderPosition);
				this.TeamMember.IsTeamMember = false;
				this.TeamMember = null;
			}

			IsTeamReady = true;
		}
	}

	private void UpdateTeamLeader()
	{
		//当前这个是team leader
		if (this.Info.IsTeamLeader)
		{
			this.ClearTeamMember();

			//取到team member
			Role player = PlayerManager.Instance.GetPlayerBy(this.Info.teamMemberID, true);
			// A player not found leaves no link. A found player without a model is linked later
			// through the load-complete callback, which calls this method again.
			if (player != null)
			{
				//查看member模型是否加载好
				//除了输送位露娜以外的人模刚进来都是null 所以加入队的对方模型需要重新回调检测
				if (player.GameObject == null)
				{
					//模型加载完才可以加入队伍
					player.Info.AddEventListener("addPlayerComplete", onCheckTeamLeaderPosition);
				}
				else
				{
					//清理准备监听
					player.Info.RemoveEventListener("addPlayerComplete", onCheckTeamLeaderPosition);

					// The hero is its own TeamLeader as well as the member's, and IsTeamMember
					// false shows the joystick again.
					this.TeamMember = player;
					this.TeamMember.TeamLeader = this;
					//自己是可能成为队员的
					this.TeamMember.IsTeamLeader = false;
					this.TeamMember.IsTeamMember = true;

					this.TeamLeader = this;
					this.IsTeamLeader = true;
					this.IsTeamMember = false;
					this.IsTeamReady = true;
				}
			}
		}
	}

	private void UpdateTeamMember()
	{
		//就是自己，非常弱智
		if (this.Info.IsTeamMember)
		{
			// As a member the hero records itself in TeamMember, with the leader looked up by
			// teamLeaderID.
			this.TeamMember = this;

			//assassinator答应invite会走这里
			this.TeamLeader = PlayerManager.Instance.GetPlayerBy(this.Info.teamLeaderID, true);
			if (this.TeamLeader != null)
			{
				//队长是否有模型
				if (this.TeamLeader.GameObject == null)
				{
					//没有队长模型的话，等加载完成后在加入
					//问题：角色离开队长，再返回的情况，队长会出现快速滑动到队员（队长已经从场景移除，再进来算是新创建的一种情况）
					this.TeamLeader.Info.AddEventListener("addPlayerComplete", onCheckTeamMemberPosition);
				}
				else
				{
					//清理
					this.TeamLeader.Info.RemoveEventListener("addPlayerComplete", onCheckTeamMemberPosition);

					//角色的队长设定
					this.TeamLeader.TeamMember = this;
					// The leader is linked both ways and flagged, and IsTeamMember true hides the
					// hero's joystick.
					this.TeamLeader.IsTeamLeader = true;
					this.TeamLeader.IsTeamMember = false;

					this.IsTeamLeader = false;
					this.IsTeamMember = true;
					this.IsTeamReady = true;
				}
			}
		}
	}

	/// <summary>
	/// Registered on the leader's Info, so a late-loading leader model finishes the member-side
	/// link.
	/// </summary>
	private void onCheckTeamMemberPosition(BaseEvent obj)
	{
		this.UpdateTeamMember();
	}

	private void onCheckTeamLeaderPosition(BaseEvent obj)
	{
		this.UpdateTeamLeader();
	}

	/// <summary>
	/// Hides the joystick and stops TargetMapObject from changing until UnBlock.
	/// </summary>
	public void Block()
	{
		MoveJoystick.Hide();
		this.isBlock = true;
	}

	public void UnBlock()
	{
		MoveJoystick.Show();
		this.isBlock = false;
	}

	public void Die()
	{
		this.Block();
		// IsDead needs both this action and the flag, so changing ActionType alone clears IsDead.
		this.ActionType = 501;
		this.isDead = true;
	}

	public void Alive()
	{
		this.UnBlock();
		this.Stand();
		this.isDead = false;
		// Restores the stored spawn position and rotation, then moves the camera to follow.
		this.GameObject.transform.position = this.playerSpawnPos;
		this.GameObject.transform.rotation = this.playerSpawnRot;
		SceneManager.Instance.MapScene.MapCameraController.Reposition();
	}

	public bool IsDead()
	{
		return this.ActionType == 501 && this.isDead == true;
	}

	public void ResetPosition(Vector3 target)
	{
		base.Transform.position = target;
		SceneManager.Instance.MapScene.MapCameraController.Reposition();
	}

	public override void TransferToPositon(Vector3 pos, int searchLength = 150)
	{
		// A positive searchLength lets ConstantPathUtil pick a point near pos and place the hero
		// there in its callback. Zero or less places it at pos directly.
		if (searchLength > 0)
		{
			ConstantPathUtil.Start(p =>
			{
				this.SetOnlinePlayerSpawn(p);
				SceneManager.Instance.MapScene.MapCameraController.Reposition();
			}, pos, searchLength);
		}
		else
		{
			this.SetOnlinePlayerSpawn(pos);
			SceneManager.Instance.MapScene.MapCameraController.Reposition();
		}
	}

	protected override Color GetColor()
	{
		// Components are 1, about 0.902 and about 0.196.
		return new Color(1, 230f / 255, 50f / 255);//黄色
	}

	protected override void SetSpawnByTeam()
	{
		//没有队长model渲染
		if (this.TeamLeader.Transform == null)
		{
			return;
		}

		base.SetSpawnByTeam();
		SceneManager.Instance.MapScene.MapCameraController.Reposition();
	}

	protected override bool IsCanWalk(bool isForce)
	{
		// Walking needs the hero shown, a character controller and the path controller's
		// transform.
		return this.isShow && this.characterController != null && this.AStarController.transform != null;
	}
}
