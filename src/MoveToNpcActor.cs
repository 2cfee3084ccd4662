/*
 * Walks the player to an NPC position chosen once, in Start, near the hero or near spawn (0, 0).
 * Execute starts the walk and listens for "PathStop", whose handler calls End to make the player
 * stand. On every tenth End (max), there is an even chance that completion is delayed by up to 0.2
 * s so the level-up effect is shown first.
 */
using UnityEngine;

class MoveToNpcActor : EventActor {
    private int talkCount = 0;
    private Vector3 npc;
    private int max = 10; // 最大有规律讲话次数

    public override void Awake() {
        MaxRate = 1;
        MinRate = 1;
    }

    public override void Start(EventActorManager eventActorManager) {
        this.eventActorManager = eventActorManager;
        eventActorType = EventActorType.MOVE_TO_NPC;
        isDone = false;
        talkCount = 0;
        Vector3 center;
        if (PlayerManager.Instance.Hero != null) {
            center = PlayerManager.Instance.Hero.transform.position;
        } else {
            GameObject PlayerSpawn = (SceneManager.Instance.Scene as MapScene).GetPlayerSpawn(0, 0);
            center = PlayerSpawn.transform.position;
        }
        npc = NpcManager.Instance.GetNpcBy(center);
    }
    public override void Destroy() {
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnNpcTargeted);
        SetTimeout.Clear(ShowLvUpEffect);
    }

    public override void Execute() {
        isDone = false;
        // A zero npc position means none was found, and the actor then finishes at once.
        if (npc != Vector3.zero && eventActorManager != null) {
            eventActorManager.Player.Info.AddEventListener("PathStop", OnNpcTargeted);
            if (eventActorManager.Player is Role) {
                Role temRole = (eventActorManager.Player as Role);
                // The stop distance is random, between 0.2 and 5.2.
                temRole.AStarController.endReachedDistance = 0.2f + Random.value * 5;
                temRole.WalkBy(npc, false, true);
            }
        } else {             // 如果出现A*寻路失败，重置isDone = true;
            isDone = true;
        }
    }

    private void OnNpcTargeted(BaseEvent evt) {
        End();
    }

    public override void End() {
        eventActorManager.Player.Info.RemoveEventListener("PathStop", OnNpcTargeted);
        eventActorManager.Player.Stand();
        // Example: on the tenth End, talkCount reaches 10 (max) and is reset to 0 before the
        // level-up roll.
        talkCount++;
        if (talkCount >= max) {
            talkCount = 0;
            if (Random.value >= 0.5f) {
                // isDone stays false until ShowLvUpEffect runs, so the manager waits for the
                // effect.
                SetTimeout.Start(ShowLvUpEffect, 0.2f * Random.value, true);
            } else {
                isDone = true;
            }
        } else {
            isDone = true;
        }

    }

    private void ShowLvUpEffect() {
        if (eventActorManager != null) {
            (eventActorManager.Player as Role).ShowLvUpEffect();
        }
        isDone = true;
    }

}
