/*
 * Finishes as soon as it is executed. With both rates at 1 it never matches a random roll, so the
 * manager reaches it only through the fixed transition to index 1.
 */
using UnityEngine;

class DisappearActor : EventActor {
    public override void Start(EventActorManager eventActorManager) {
        this.eventActorManager = eventActorManager;
        MaxRate = 1f;
        MinRate = 1f;
        eventActorType = EventActorType.DISAPPEAR;
    }

    public override void Execute() {
        isDone = true;
    }
}
