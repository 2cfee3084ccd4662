/*
 * Runs a chain of EventActors for its Player. Start builds the list, lets each actor initialise,
 * then calls Execute to pick the current and next actors and start the current one. Update polls
 * the current actor. When that actor is done, Next promotes the next actor, executes it and picks
 * a new next. Pause ends the current actor, Play restarts through Execute, and End destroys every
 * actor. Selection mixes fixed transitions by list index with random rolls against each actor's
 * rate interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventActorManager : MonoBehaviour {
    protected List<EventActor> eventActorList; // 角色行动列表
    protected EventActor currentActor;
    protected EventActor nextActor;

    private BaseMapObject player;

    public EventActorType eventActorType = EventActorType.NONE;
    private bool isPause = false;

    public BaseMapObject Player {
        get {
            return player;
        }

        set {
            player = value;
        }
    }

    public void End() {
        if (eventActorList != null) {
            foreach (EventActor actor in eventActorList) {
                actor.Destroy();
            }
            eventActorList.Clear();
        }
        player = null;
        nextActor = null;
        currentActor = null;
    }

    public void Execute() {
        // When currentActor is null, as on the first run or after End, this returns index 0. After
        // a Pause the current actor is kept, so Play rolls randomly instead.
        currentActor = GetNextEventActorBy();
        nextActor = GetNextEventActor();
        currentActor.NextActor = nextActor;
        // While paused, the current and next actors are still chosen but not executed.
        if (!isPause) {
            Player.Show(false);
            currentActor.Execute();
        }
    }

    void Start() {
        InitEventActorList();
        InitEventActorRateList();
        foreach (EventActor evt in eventActorList) {
            evt.Start(this);
        }
        Execute();
    }

    public void Pause() {
        if (!isPause) {
            isPause = true;
            if (currentActor != null) {
                currentActor.End();
            }
            StopAllCoroutines();
        }
    }

    public void Play() {
        if (isPause) {
            isPause = false;
            if (this.eventActorList != null) {
                Execute();
            }
        }
    }

    void Update() {
        if (!isPause && currentActor != null) {
            if (currentActor.IsDone()) {
                Next();
                // Read after Next, so it reflects the newly promoted actor.
                eventActorType = currentActor.EventActorType;
            } else {
                currentActor.Update();
            }
        }
    }

    private void Next() {
        currentActor = nextActor;
        currentActor.Execute();
        nextActor = GetNextEventActor();
        currentActor.NextActor = nextActor;
    }

    protected virtual EventActor GetNextEventActor() {
        // Unless the current actor is MOVE_TO_HERO, rolls above 0.8 (about 20%) jump to index 6,
        // so the list needs at least seven entries. In the base list that entry is
        // MoveToHeroActor.
        if (currentActor.EventActorType != EventActorType.MOVE_TO_HERO && Random.value > 0.8f) {
            return eventActorList[6];
        }

        // Fixed transitions in the base list: after DISAPPEAR comes index 0 (appear), after
        // MOVE_TO_WAYPOINT comes index 1 (disappear), and after MOVE_TO_NPC comes index 2 (stand).
        // After MOVE_TO_RANDOM the code re-rolls until the type differs.
        if (currentActor.EventActorType == EventActorType.DISAPPEAR) {
            return eventActorList[0];
        } else if (currentActor.EventActorType == EventActorType.MOVE_TO_WAYPOINT) {
            return eventActorList[1];
        } else if (currentActor.EventActorType == EventActorType.MOVE_TO_NPC) {
            return eventActorList[2];
        } else if (currentActor.EventActorType == EventActorType.MOVE_TO_RANDOM) {
            EventActor actor = GetNextEventActorBy();
            while (actor.EventActorType == EventActorType.MOVE_TO_RANDOM) {
                actor = GetNextEventActorBy();
            }
            return actor;
        }
        // Every other type re-rolls until the result is not NONE. This loops only while NONE
        // actors keep being drawn.
        EventActor nextActor = GetNextEventActorBy();
        while (nextActor.EventActorType == EventActorType.NONE) {
            nextActor = GetNextEventActorBy();
        }
        return nextActor;

    }

    /// <summary>
    /// Returns the first actor, in list order, whose [MinRate, MaxRate) contains one random value.
    /// Example: a roll of 0.85 returns an actor covering [0.7, 1) unless an earlier entry also
    /// covers 0.85. A roll covered by no entry falls back to index 2.
    /// </summary>
    protected virtual EventActor GetNextEventActorBy() {
        if (currentActor == null) {
            return eventActorList[0];
        }
        float ran = Random.value;

        foreach (EventActor actor in eventActorList) {
            if (actor.MinRate <= ran && ran < actor.MaxRate) {
                return actor;
            }
        }
        return eventActorList[2];
    }

    private bool IsMoveEvent(EventActor actor) {
        if (actor.EventActorType == EventActorType.MOVE_TO_WAYPOINT ||
            actor.EventActorType == EventActorType.MOVE_TO_NPC ||
            actor.EventActorType == EventActorType.MOVE_TO_RANDOM) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The order is significant, because GetNextEventActor and GetNextEventActorBy refer to entries
    /// by index (0, 1, 2 and 6).
    /// </summary>
    protected virtual void InitEventActorList() {
        eventActorList = new List<EventActor>();
        eventActorList.Add(new AppearActor());
        eventActorList.Add(new DisappearActor());
        eventActorList.Add(new StandActor());
        eventActorList.Add(new MoveToNpcActor());
        eventActorList.Add(new MoveToWayPointActor());
        eventActorList.Add(new MoveToRandomAreaActor());
        eventActorList.Add(new MoveToHeroActor());
    }

    /// <summary>
    /// Rates come from each actor's Awake. Actors that set rates in Start override them when Start
    /// runs afterwards.
    /// </summary>
    protected virtual void InitEventActorRateList() {
        foreach (EventActor evt in eventActorList) {
            evt.Awake();
        }
    }
}
