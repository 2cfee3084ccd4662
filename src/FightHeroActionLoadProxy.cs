/*
 * Places one battle hero object under a parent and sets up its ActionAnimation from a
 * GameObjectModel. One AddHero overload requests the "Battle" resource load and waits for its
 * callback. The other takes an existing object and finishes at once without a callback. In both
 * cases the proxy component destroys itself after setup, and OnDestroy cancels the load if one was
 * requested.
 */
using UnityEngine;
using System;

public class FightHeroActionLoadProxy : MonoBehaviour {
	GameObjectModel gameObjectModel;
	Action<ActionAnimation> loadCompleteCallback;
	string resId = string.Empty;
	Transform parent;
	GameObject rotateTarget;

	public void AddHero(GameObjectModel gameObjectModel, Action<ActionAnimation> loadCompleteAction, GameObject rotateTarget, Transform parent) {
		this.gameObjectModel = gameObjectModel;
		loadCompleteCallback = loadCompleteAction;
		this.parent = parent;
		this.rotateTarget = rotateTarget;
		resId = "Battle" + gameObjectModel.ActionResId;
		Main.Instance.StartLoad(resId, LoadCompleteAction);
	}
	
	public void AddHero(GameObjectModel gameObjectModel, GameObject go, GameObject rotateTarget, Transform parent) {
		this.gameObjectModel = gameObjectModel;
		loadCompleteCallback = null;
		this.parent = parent;
		this.rotateTarget = rotateTarget;
		// Passes this object's name as the label, which appears only in the failure message.
		LoadCompleteAction(go, gameObject.name);
	}

	void LoadCompleteAction(GameObject hero, string s) {
		// A failed load is only reported in debug builds, and then the proxy removes itself.
		if (hero == null) {
			if (Global.IsDebug) {
				Debug.Log("FightHeroActionLoadProxy fail " +  s);
				PopGetItem.ShowSimplePop("FightHeroActionLoadProxy fail " +  s);
			}
			Destroy(this);
			return;
		}

		// Without a parent there is nowhere to place the hero, so the delivered object is
		// destroyed instead.
		if (parent != null) {
			hero.transform.position = gameObjectModel.position;
			hero.transform.rotation = gameObjectModel.rotation;
			hero.transform.parent = parent;
			hero.name = hero.name + gameObjectModel.CampType + gameObjectModel.index;
			ActionAnimation actionAnimation = hero.AddComponent<ActionAnimation>();
			actionAnimation.index = gameObjectModel.index;
			actionAnimation.isCopy = gameObjectModel.isCopy;
			actionAnimation.CampType = gameObjectModel.CampType;
			actionAnimation.rotateTarget = rotateTarget;
			actionAnimation.gameObjectModel = gameObjectModel;
			actionAnimation.MaxHp = gameObjectModel.battleHeroInfo.Blood;
			actionAnimation.Hp = gameObjectModel.battleHeroInfo.BloodCurrent;
			actionAnimation.ExtraMaxHp = gameObjectModel.battleHeroInfo.DBloodTotal;
			actionAnimation.ExtraHp = gameObjectModel.battleHeroInfo.DBloodCurrent;
			actionAnimation.sex = gameObjectModel.sex;

			if (actionAnimation.CampType == HeroCampType.self) {
				// Only an own-camp hero can be the main hero: the player's id or the default copy
				// NPC id. That hero is then registered as FightManager.MainHero.
				actionAnimation.isMainHero = Global.IsPlayer(gameObjectModel.battleHeroInfo.HeroID) || gameObjectModel.battleHeroInfo.HeroID == Global.defaultHeroCopyNpcID;
				actionAnimation.Appear();
			}
			else {
				actionAnimation.Appear();
			}
			if (actionAnimation.isMainHero) {
				FightManager.Instance.MainHero = actionAnimation;
			}

			// Only the loading overload sets a callback, because the overload for an existing
			// object clears it.
			if (loadCompleteCallback != null) {
				loadCompleteCallback(actionAnimation);
			}
		}
		else {
			Destroy(hero);
		}
		Destroy(this);
	}

	void OnDestroy() {
		loadCompleteCallback = null;
		gameObjectModel = null;
		parent = null;
		rotateTarget = null;
		// resId stays empty for the overload with an existing object, so no load is cancelled in
		// that case.
		if (resId != string.Empty) {
			Main.Instance.CancelLoad(resId, LoadCompleteAction);
		}
	}
}
