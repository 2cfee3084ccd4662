/*
 * Sends the player toward a point found around the hero, or around spawn (0, 0) when there is no
 * hero. Execute asks ConstantPathUtil for a point with search length 15000. OnPathComplete walks
 * there and listens for "PathStop". When that event fires, End is scheduled 1 to 6 seconds later
 * to make the player stand and mark the actor done. A zero result ends the actor immediately.
 */
using UnityEngine;

public class MoveToHeroActor : EventActor {

    private GameObject player;
    private Transform center;
    private LayerMask layerMask;
    private GameObject PlayerSpawn;
    private int searchLength = 15000;
    public override void Awake() {
        // Rates of 1 never match a roll, so this actor is reached only through the manager's
        // index-6 branch.
        MaxRate = 1;
        MinRate = 1;
    }

    public override void Start(EventActorManager eventActorManager) {
        this.eventActorManager = eventActorManager;
        eventActorType = EventActorType.MOVE_TO_HERO;
        isDone = false;
        layerMask = 1 << LayerMask.NameToLayer("Map");
        PlayerSpawn = (SceneManager.Instance.Scene as MapScene).GetPlayerSpawn(0, 0);

        
    }

    public override void Destroy() {
        isDone = true;
        SetTimeout.Clear(End);
        ConstantPathUtil.Clear(OnPathComplete);
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
    }

    public override void Execute() {
        SetTimeout.Clear(End);
        if (PlayerManager.Instance.Hero != null) {
            center = PlayerManager.Instance.Hero.transform;
        } else {

            center = PlayerSpawn.transform;
        }
        // Drops any listener left from a previous run, so a repeat Execute does not add a second
        // handler.
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
        isDone = false;
        player = eventActorManager.gameObject;
        ConstantPathUtil.Start(OnPathComplete, center.position, searchLength);
    }

    /** <summary>求解最优路径完成</summary>
     * <param name="path">如果路径求解成功，则表示存在最优路，若失败，则path为Vector3.zero</param>
     */
    public void OnPathComplete(Vector3 path) {
        // Ignores a path result that arrives after End or Destroy has already set isDone.
        if (isDone == false) {
            Vector3 walkPath = path;
            if (Vector3.Distance(walkPath, Vector3.zero) > 0) {
                eventActorManager.Player.Info.AddEventListener("PathStop", OnMoveToRandomTargeted);

                Role temRole = (eventActorManager.Player as Role);
                // The stop distance is between 1 and 4. For example, a Random.value of 0.5 gives
                // 2.5.
                temRole.AStarController.endReachedDistance = 1 + Random.value * 3;
                temRole.WalkBy(walkPath, false, true);
            } else {
                End();
            }
        }

    }

    private void OnMoveToRandomTargeted(BaseEvent evt) {
        SetTimeout.Start(End, Random.value * 5 + 1, true);
    }

    public override void End() {
        if (eventActorManager != null) {
            eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToRandomTargeted);
            eventActorManager.Player.Stand();
        }
        isDone = true;
    }
}
