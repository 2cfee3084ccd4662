/*
 * Places the managed player on the map at the spawn point. Start resolves the offline spawn,
 * falling back to spawn (0, 0) when that point is the origin. Execute drops a vertical line
 * through the spawn onto the "Map" layer, puts the player just above the hit and finishes
 * immediately. OnPathComplete adds a walk toward a found point and finishes WaitTime after
 * "PathStop" fires. Destroy removes the listener, the timeout and the path callback.
 */
using UnityEngine;

class AppearActor : EventActor {
    private Vector3 constPathPos;
    private LayerMask layerMask;
    private bool isPathComplete;
    private Vector3 playerSpawn;
    private int searchLength = 45000;

    public override void Start(EventActorManager eventActorManager) {
        this.eventActorManager = eventActorManager;
        // The interval [0, 0.1) makes this the pick for random rolls below 0.1 in
        // EventActorManager.GetNextEventActorBy.
        MaxRate = 0.1f;
        MinRate = 0.0f;
        WaitTime = Random.value * 0.2f;
        eventActorType = EventActorType.APPEAR;
        isDone = false;
        layerMask = 1 << LayerMask.NameToLayer("Map");
        playerSpawn = (SceneManager.Instance.Scene as MapScene).GetOfflinePlayerSpawn();
        // A distance of 0 or less means the offline spawn is exactly the origin, which is treated
        // as having no offline spawn.
        if (Vector3.Distance(playerSpawn, Vector3.zero) <= 0) {
            playerSpawn = (SceneManager.Instance.Scene as MapScene).GetPlayerSpawn(0, 0).transform.position;
        }
    }

    public override void Execute() {
        SetTimeout.Clear(IsDone);
        isDone = false;
        isPathComplete = false;
        // The line runs from 50 above to 50 below the spawn. If it hits nothing on the Map layer,
        // the player is not moved but the actor still reports done.
        Vector3 from = new Vector3(playerSpawn.x, playerSpawn.y + 50, playerSpawn.z);
        Vector3 to = new Vector3(playerSpawn.x, playerSpawn.y - 50, playerSpawn.z);
        RaycastHit hitInfo;
        if (Physics.Linecast(from, to, out hitInfo, layerMask)) {
            eventActorManager.Player.Transform.position = hitInfo.point + new Vector3(0, 0.1f, 0);
        }
        isDone = true;
    }

    /** <summary>求解最优路径完成</summary>
* <param name="path">如果路径求解成功，则表示存在最优路，若失败，则path为Vector3.zero</param>
*/
    public void OnPathComplete(Vector3 path) {
        // If the manager or its GameObject is gone, the actor finishes without walking.
        if (eventActorManager == null || eventActorManager.gameObject == null) {
            isDone = true;
            return;
        }
        eventActorManager.Player.Show(false);
        if (Vector3.Distance(path, Vector3.zero) <= 0) { // 路径为(0,0,0)的时候表示没有找到路径
            isDone = true;
        } else {
            constPathPos = path;
            Walk();
        }
    }

    private void Walk() {
        eventActorManager.Player.Info.AddEventListener("PathStop", OnMoveToAppearPoint);

        if (eventActorManager.Player is Role) {
            Role temRole = (eventActorManager.Player as Role);
            temRole.WalkBy(constPathPos, false, true);
        }
    }

    private void OnMoveToAppearPoint(BaseEvent obj) {
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToAppearPoint);
        isPathComplete = true;
        // The player lingers for WaitTime (0 to 0.2 s) after stopping before the actor reports
        // done.
        SetTimeout.Start(IsDone, WaitTime, true);
    }

    public override void Destroy() {
        base.Destroy();
        SetTimeout.Clear(IsDone);
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnMoveToAppearPoint);
        ConstantPathUtil.Clear(OnPathComplete);
    }

    private void IsDone() {
        ConstantPathUtil.Clear(OnPathComplete);
        isDone = true;
    }
}
