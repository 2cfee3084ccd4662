/*
 * Walks the player to a point found around the manager's own position, with an adjustable search
 * length. Unlike the random-area actor, it requests a new point on every Execute. It reports
 * itself as MOVE_TO_RANDOM. On "PathStop", End makes the player stand and marks the actor done,
 * and a zero result ends the actor at once.
 */
using UnityEngine;

class MoveToSelfAreaActor : EventActor {
    private GameObject player;
    private Vector3 center;

    private int searchLength = 35000;
    private Vector3 targetPos = Vector3.zero;

    public int SearchLength {
        get {
            return searchLength;
        }

        set {
            searchLength = value;
        }
    }

    public override void Awake() {
        MaxRate = 1f;
        // These rates never match a roll. NpcEventActorManager replaces them with [0.6, 1.000001).
        MinRate = 1f;
    }

    public override void Start(EventActorManager eventActorManager) {
        isDone = false;
        this.eventActorManager = eventActorManager;
        eventActorType = EventActorType.MOVE_TO_RANDOM;
        // The centre is fixed when Start runs, so later movement of the manager does not shift the
        // search area.
        center = eventActorManager.transform.position;
    }

    public override void Destroy() {
        isDone = true;
        ConstantPathUtil.Clear(OnPathComplete);
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
    }

    public override void Execute() {
        isDone = false;
        player = eventActorManager.gameObject;
        ConstantPathUtil.Start(OnPathComplete, center, searchLength);
        // Removes any listener left from a previous walk. Walk adds it back once a point arrives.
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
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
        eventActorManager.Player.Stand();
        isDone = true;
    }
}
