/*
 * Defines a MOVE_TO_WAYPOINT actor that performs no walk. Execute marks it done and calls End,
 * which removes the "PathStop" listener and makes the player stand. In the base chain, the manager
 * then moves on to index 1.
 */
using UnityEngine;
using System.Collections;

class MoveToWayPointActor : EventActor {

    public override void Start(EventActorManager eventActorManager) {
        this.eventActorManager = eventActorManager;
        MaxRate = 1;
        // Rates of 1 never match a roll, so this actor is reached only by index or by the fallback
        // loops.
        MinRate = 1;
        eventActorType = EventActorType.MOVE_TO_WAYPOINT;
        isDone = false;
    }

    public override void Destroy() {
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnTargeted);
    }


    public override void Execute() {
        isDone = true;
        End();
    }

    IEnumerator ForceEnd(float time) {
        yield return new WaitForSeconds(time);
        if (!isDone) {
            End();
        }
    }

    private void OnTargeted(BaseEvent evt) {
        if (!isDone) {
            End();
        }
    }

    public override void End() {
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnTargeted);
        // trigger event manager, and random another action
        eventActorManager.Player.Stand();
        isDone = true;
    }
}
