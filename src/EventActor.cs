/*
 * Base class for one step of a behaviour chain. EventActorManager calls Awake and then Start once.
 * After that it repeatedly calls Execute, polls IsDone every frame and calls Update while the step
 * is not done. It calls End on pause and Destroy when the manager ends. Subclasses set isDone to
 * signal completion. MinRate and MaxRate form the half-open interval [MinRate, MaxRate) of random
 * values that select the actor.
 */
using UnityEngine;

public class EventActor  {

    /// <summary>
    /// Polled by the manager each frame. Once it is true, the next actor is executed.
    /// </summary>
    protected bool isDone;
    private EventActor nextActor;  // 下一个将要被执行的事件
    protected EventActorType eventActorType; // 当前要被执行的事件类型
    private float waitTime = 0.0f; // 角色出现后滞留的时间
    private float minRate = 0;
    private float maxRate = 0;
    protected EventActorManager eventActorManager;

    public EventActor NextActor {
        get {
            return nextActor;
        }

        set {
            nextActor = value;
        }
    }

    public EventActorType EventActorType {
        get {
            return eventActorType;
        }
        set {
            eventActorType = value;
        }
    }

    public float WaitTime {
        get {
            return waitTime;
        }

        set {
            waitTime = value;
        }
    }

    public float MinRate {
        get {
            return minRate;
        }

        set {
            minRate = value;
        }
    }

    public float MaxRate {
        get {
            return maxRate;
        }

        set {
            maxRate = value;
        }
    }

    public virtual void Start(EventActorManager eventActorManager) {
        this.eventActorManager = eventActorManager;
        // NONE is skipped by the manager's fallback selection, which re-rolls until it finds
        // another type.
        eventActorType = EventActorType.NONE;
    }

    public virtual void Update() {
        
    }

    public virtual void Destroy() {
        
    }

    public virtual void Execute() {
        isDone = false;
    }

    public virtual bool IsDone() {
        return isDone;
    }

    public virtual void End() {
        
    }

    public virtual void Awake() {
        
    }
}
