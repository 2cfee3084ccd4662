/*
 * Drives a character along A* paths by extending AIPath. Each frame, Update computes a velocity
 * toward the path, treats very small speeds as stopped, adds gravity and moves the
 * CharacterController, then passes an action type to RolePlayer. Stuck detection counts frames in
 * which the character moved no more than _stayCntDis. After checkBlock such frames it either
 * re-walks the hero toward a distant target or ends the walk. SearchPath also starts a 2-second
 * interval that ends the walk if too little ground was covered. Assigning RolePlayer applies
 * per-role speeds, and OnTargetReached defers WalkEnd to the next frame.
 */
using UnityEngine;
using Pathfinding;

public class AStarController : AIPath {
    // 角色驱动需要的参数
    public float sleepVelocity = 0.4f;
    public float gravity = 20.0f;

    private int _stayCnt = 0;
    private int checkBlock = 50;

    private BaseMapObject rolePlayer;

    private bool isStopByDistance = true;

    private PlayerPathEvent playerPathEvent;

    /// <summary>
    /// Per-frame value sent to RolePlayer. It starts each Update as a copy of actionType and may be
    /// lowered to NoAction within that frame.
    /// </summary>
    private int ActionType = ActionConstants.Stand;

    /// <summary>
    /// Movement mode chosen by SetSpeed (Run) or ResetSpeed (Stand). It persists between frames.
    /// </summary>
    private int actionType = ActionConstants.Stand;

    private float _stayCntDis = 0.1f;

    private float _normalSpeed;

    private Vector3 lastPosition;

    private Vector3 _prePosition;

    private float minWalkDistance = 5f;
    public float NormalSpeed {
        get {
            return _normalSpeed;
        }
    }

    public bool IsStopByDistance {
        get {
            return isStopByDistance;
        }
        set {
            isStopByDistance = value;
        }
    }

    public BaseMapObject RolePlayer {
        get {
            return rolePlayer;
        }
        set {
            rolePlayer = value;
            SetAStarControllerSetting();
        }
    }

    protected override void Awake() {
        this.Speed = 35;
        this.turningSpeed = 25;
        this.checkBlock = 30; // 阻塞时间
        this._stayCntDis = 0.1f; // 判断阻塞的时候采用上次位置的距离判断
        repathRate = 0.5f;
        // Captures the Awake speed of 35. ResetSpeed later overwrites it with the role-specific
        // speed from SetAStarControllerSetting.
        _normalSpeed = Speed;
        slowdownDistance = 1;
        base.Awake();
    }

    protected void Start() {
        actionType = ActionConstants.Stand;
        controller.detectCollisions = false; // 优化A*移动
        base.Start();
    }

    public void SetSpeed() {
        Speed = 55;
        turningSpeed = 50;
        Toolbar.Instance.ChangeWalkView(true);
        actionType = ActionConstants.Run;
    }

    public void ResetSpeed() {
        SetAStarControllerSetting();
        Toolbar.Instance.ChangeWalkView(false);
        actionType = ActionConstants.Stand;
        // Read after SetAStarControllerSetting has run, so _normalSpeed becomes 40 for a hero or
        // team member and 25 for any other role.
        _normalSpeed = Speed;
    }

    public void SetAStarControllerSetting() {
        if (rolePlayer is Hero) {
            _stayCntDis = 0.1f;
            // Presetting the counter to checkBlock means that if the hero moves no more than 0.1
            // in the next Update, the counter reaches checkBlock + 1 and the block handling runs
            // at once.
            _stayCnt = checkBlock;

            Speed = 40;
            turningSpeed = 45;
        } else {
            // Anything that is not a Hero is cast to Role here, so rolePlayer must be a Role.
            if ((rolePlayer as Role).IsTeamMember) {
                _stayCntDis = 0.2f;
                Speed = 40;
                turningSpeed = 45;
            } else {
                _stayCntDis = 0.2f;
                Speed = 25;
                turningSpeed = 45;
            }

        }
    }

    protected void Update() {
        if (canMove && RolePlayer != null && controller.enabled) {
            ActionType = actionType;
            _prePosition = transform.position;
            Vector3 curVelocity = CalculateVelocity(GetFeetPosition());
            RotateTowards(targetDirection);
            curVelocity.y = 0;
            // Compares squared lengths to avoid a square root. With sleepVelocity 0.4, any
            // horizontal speed of 0.4 or less (0.16 squared) counts as stopped. NoAction is set
            // only when the Role has no queued next path.
            if (curVelocity.sqrMagnitude <= sleepVelocity * sleepVelocity) {
                curVelocity = Vector3.zero;
                if (!(rolePlayer as Role).HasNextPath) {
                    ActionType = ActionConstants.NoAction;
                }
            }
            if (controller != null) {
                // Gravity is added after y was zeroed, so each frame pushes the character down by
                // gravity * deltaTime to keep it grounded.
                curVelocity.y -= gravity;
                controller.Move(curVelocity * Time.deltaTime);
            } else {
                ActionType = ActionConstants.NoAction;
            }

            // 判断角色是否移动
            float disD = Vector3.Distance(_prePosition, transform.position);
            // Example: with checkBlock 30, a hero that moves 0.1 or less on 30 consecutive frames
            // triggers the block handling below.
            if (disD <= _stayCntDis) {
                _stayCnt++;
            } else {
                _stayCnt = 0;
            }
            if (_stayCnt >= checkBlock) {
                _stayCnt = 0;
                // A blocked hero whose target is still beyond Default_interactive_dis gets a new
                // Walk to that target. In every other case the walk is ended as reached.
                if (target != null && rolePlayer is Hero) {
                    if (Vector3.Distance(target.transform.position, transform.position) > rolePlayer.Default_interactive_dis) {
                        (rolePlayer as Hero).Walk(target, false);
                    } else {
                        OnTargetReached();
                    }
                } else {
                    OnTargetReached();
                }
            } else {
                // The action type reaches RolePlayer only on frames where no block was handled.
                RolePlayer.ActionType = ActionType;
            }
        }
        // Runs even when canMove is false. It ends the walk once the target is within the
        // interactive distance.
        if (target != null && IsStopByDistance) {
            if (Vector3.Distance(target.transform.position, transform.position) <= RolePlayer.Default_interactive_dis) {
                OnTargetReached();
            }
        }
    }

    /// <summary>
    /// Cancels the distance check and reports the stop through a "PathStop" event on
    /// rolePlayer.Info, which the event actors listen for. One event object is reused, with only
    /// its state replaced.
    /// </summary>
    public void StopPath(PlayerPathEvent.Status state) {
        SetInterval.Clear(CheckWalkDistance);
        if (rolePlayer != null) {
            if (playerPathEvent == null) {
                playerPathEvent = new PlayerPathEvent("PathStop", state);
            } else {
                playerPathEvent.state = state;
            }
            rolePlayer.Info.DispatchEvent(playerPathEvent);
        }
        target = null;
    }

    /// <summary>
    /// Records the start point for CheckWalkDistance. It then starts a repeating 2-second check
    /// whose threshold is 5 for a hero and 20 for other roles.
    /// </summary>
    public override void SearchPath() {
        base.SearchPath();
        lastPosition = transform.position;
        if (rolePlayer is Hero) {
            minWalkDistance = 5;
        } else {
            minWalkDistance = 20;
        }
        SetInterval.Start(CheckWalkDistance, 2f, true);
    }

    /// <summary>
    /// Example: a non-hero that moved 15 units in 2 s is within 20, so the walk is ended as
    /// reached. Otherwise the current position becomes the new baseline for the next check.
    /// </summary>
    private void CheckWalkDistance() {
        if (transform != null) {
            if (Vector3.Distance(lastPosition, transform.position) <= minWalkDistance) {
                OnTargetReached();
            } else {
                lastPosition = transform.position;
            }
        }
    }

    public void OnDestroy() {
        // Stops the repeating check so it is not invoked after the component is destroyed.
        SetInterval.Clear(CheckWalkDistance);
    }

    /** Called when the endPoint has been reached. */
    public override void OnTargetReached() {
        SetInterval.Clear(CheckWalkDistance);
        // The interval is cleared at once, but WalkEnd and the reset of the counter and target
        // wait one frame.
        Main.RunInNextFrame(() => {
            (RolePlayer as Role).WalkEnd();
            _stayCnt = 0;
            target = null;
        });
    }
}
