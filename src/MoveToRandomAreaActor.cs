/*
 * Walks the player to a point that ConstantPathUtil finds around the offline player spawn, with
 * search length 35000. On "PathStop", End makes the player stand and marks the actor done. A zero
 * result ends the actor immediately.
 */
using UnityEngine;

class MoveToRandomAreaActor : EventActor {
    private GameObject player;
    private Transform center;

    private Vector3 centerPos;
    private int searchLength = 35000;
    private Vector3 targetPos = Vector3.zero;

    public override void Awake() {
        MaxRate = 1f;
        // Random rolls in [0.7, 1) select this actor.
        MinRate = 0.7f;
    }

    public override void Start(EventActorManager eventActorManager) {
        isDone = false;
        centerPos = (SceneManager.Instance.Scene as MapScene).GetOfflinePlayerSpawn();
        this.eventActorManager = eventActorManager;
        eventActorType = EventActorType.MOVE_TO_RANDOM;
    }

    public override void Destroy() {
        isDone = true;
        ConstantPathUtil.Clear(OnPathComplete);
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
    }

    public override void Execute() {
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
        player = eventActorManager.gameObject;
        isDone = false;
        // A search runs only while targetPos is zero. Once a point is found it is reused on every
        // later Execute, while a failed search stores zero so the next Execute searches again.
        if (targetPos == Vector3.zero) {
            ConstantPathUtil.Start(OnPathComplete, centerPos, searchLength);
        } else {
            Walk();
        }
    }
    /** <summary>求解最优路径完成</summary>
* <param name="path">如果路径求解成功，则表示存在最优路，若失败，则path为Vector3.zero</param>
*/
    public void OnPathComplete(Vector3 path) {
        // Ignores a result arriving after Destroy or End set isDone.
        if (!isDone) {
            targetPos = path;
            if (Vector3.Distance(targetPos, Vector3.zero) > 0) {
                Walk();
            } else {
                End();
            }
        }
    }

    private void Walk() {
        eventActorManager.Player.Info.AddEventListener("PathStop", OnMoveToRandomTargeted);
        if (eventActorManager.Player is Role) {
            Role temRole = (eventActorManager.Player as Role);
            // The stop distance is random, between 0 and 5.
            temRole.AStarController.endReachedDistance = Random.value * 5;
            temRole.WalkBy(targetPos, false, true);
        }
    }

    private void OnMoveToRandomTargeted(BaseEvent evt) {
        End();
    }

    public override void End() {
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
        eventActorManager.Player.Stand(); // 保证以最近的方向站立
        isDone = true;
    }
}
