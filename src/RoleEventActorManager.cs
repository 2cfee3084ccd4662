/*
 * Sets up a role's idle behaviour as three event actors, each given a rate band, and defines the
 * stand actor, which waits a random time before marking itself done. The bands are stand 0 to 0.3,
 * random-area move 0.3 to 0.7 and move-to-NPC 0.7 to 1.000001. The base manager's
 * GetNextEventActorBy works from these bands.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

public class RoleEventActorManager : EventActorManager {
	private StandActor standActor;
	private MoveToNpcActor moveToNpcActor;
	private MoveToRandomAreaActor moveToRandomAreaActor;

	public RoleEventActorManager() {

	}

	protected override void InitEventActorList() {
		eventActorList = new List<EventActor>();
		standActor = new StandActor();
		moveToNpcActor = new MoveToNpcActor();
		moveToRandomAreaActor = new MoveToRandomAreaActor();
		
		eventActorList.Add(standActor);
		eventActorList.Add(moveToNpcActor);
		eventActorList.Add(moveToRandomAreaActor);
		currentActor = standActor;
	}

	protected override void InitEventActorRateList() {
		standActor.MinRate = 0.0f;
		standActor.MaxRate = 0.3f;
		
		moveToRandomAreaActor.MinRate = 0.3f;
		moveToRandomAreaActor.MaxRate = 0.7f;
		
		moveToNpcActor.MinRate = 0.7f;
		moveToNpcActor.MaxRate = 1.000001f;

		// Sets a 5-to-15-second wait and bands of its own. StandActor.Awake sets a 3-to-18-second
		// wait and 0.1 to 0.4, so whichever runs last decides.
		standActor.WaitTime = 5 + UnityEngine.Random.value * 10;
	}

	protected override EventActor GetNextEventActor() {
		// After either kind of move, the next actor is always the stand actor, since index 0
		// is that actor per the order added in InitEventActorList.
		if(currentActor.EventActorType == EventActorType.MOVE_TO_NPC || currentActor.EventActorType == EventActorType.MOVE_TO_RANDOM) {
			return eventActorList[0];
		}
		return GetNextEventActorBy ();
	}
}

class StandActor : EventActor {
	public StandActor() : base() {

	}
	
	public override void Awake() {
		MaxRate = 0.4f;
		MinRate = 0.1f;
		WaitTime = UnityEngine.Random.value * 15 + 3;
	}
	
	/// <summary>
	/// Cancels the pending timer so IsDone cannot fire after destruction.
	/// </summary>
	public override void Destroy() {
		base.Destroy();
		SetTimeout.Clear(IsDone);
	}
	
	public override void Start (EventActorManager eventActorManager) {
		this.eventActorManager = eventActorManager;
		eventActorType = EventActorType.STAND;
		isDone = false;
	}
	
	/// <summary>
	/// Clears any earlier timer first, so an old timeout cannot mark a re-run as done early. If the
	/// manager's GameObject is inactive, the actor finishes at once instead of waiting.
	/// </summary>
	public override void Execute () {
		SetTimeout.Clear(IsDone);

		isDone = false;
		eventActorManager.Player.Stand();
		
		if (eventActorManager.gameObject.activeSelf) {
			SetTimeout.Start(IsDone, WaitTime, true);
		}
		else {
			isDone = true;
		}
	}
	
	private void IsDone() {
		isDone = true;
	}
}
