/*
 * Manager variant for NPCs with just two actors, a stand and a self-area move. Each step is picked
 * by a fresh random roll instead of the base fixed transitions. Stand covers [0, 0.6) and the move
 * covers [0.6, 1.000001), giving about 60% stand and 40% move. The upper bound above 1 keeps a
 * roll of exactly 1 inside the move interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcEventActorManager : EventActorManager {

    private StandActor standActor;
    private MoveToSelfAreaActor moveToRandomAreaActor;

    protected override void InitEventActorList() {
        eventActorList = new List<EventActor>();
        standActor = new StandActor();
        moveToRandomAreaActor = new MoveToSelfAreaActor();
        moveToRandomAreaActor.SearchLength = 35000;
        eventActorList.Add(standActor);
        eventActorList.Add(moveToRandomAreaActor);
        // Setting a non-null current actor makes the first base Execute roll randomly instead of
        // returning index 0.
        currentActor = standActor;
    }

    // 初始化获取行为动作的几率
    protected override void InitEventActorRateList() {
        standActor.MinRate = 0f;
        standActor.MaxRate = 0.6f;
        moveToRandomAreaActor.MinRate = 0.6f;
        moveToRandomAreaActor.MaxRate = 1.000001f;
        standActor.WaitTime = 1 + Random.value * 6;
    }

    protected override EventActor GetNextEventActor() {
        // Every next step is chosen purely by the rate intervals.
        return GetNextEventActorBy();
    }
}
