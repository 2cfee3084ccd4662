/*
 * Preloads the assets one fight action will need and hands them out as pooled instances. StartPush
 * clears the old pools and queues loads for the attack effect, camera paths and effect, camera
 * shake clips, per-target skill effects and copied hero models. Each queued load raises
 * loadRequestCount, and its callback lowers the count and stores the result. EndPush must follow
 * StartPush: isPushing keeps IsLoadComplete false until then, so completion is reported only once
 * every request is queued and answered. GetObject and GetAnimationClip then pop stored instances
 * by name or id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class FightPreloadProxy : MonoBehaviour
{
	/// <summary>
	/// While true, completion checks fail even at a zero count, because more requests may still be
	/// queued.
	/// </summary>
	private bool isPushing;

	private int loadRequestCount;

	private bool isLoadComplete;

	/// <summary>
	/// Pools of inactive instances, keyed by the name the loader reports back. There is one entry
	/// per pushed request, so pushing the same name twice yields two instances.
	/// </summary>
	private Dictionary<string, List<GameObject>> preloadResMap;

	private Dictionary<int, List<AnimationClip>> preloadAnimationClipResMap;

	public bool IsLoadComplete
	{
		get
		{
			return this.isLoadComplete;
		}
	}

	private void Awake()
	{
		this.preloadResMap = new Dictionary<string, List<GameObject>>();
		this.preloadAnimationClipResMap = new Dictionary<int, List<AnimationClip>>();
	}

	private void Clear()
	{
		// Destroys every pooled instance not yet taken by GetObject or GetAnimationClip. Taken
		// instances belong to the caller and are left alone.
		foreach (List<GameObject> pool in this.preloadResMap.Values)
		{
			for (int i = 0; i < pool.Count; i++)
			{
				UnityEngine.Object.Destroy(pool[i]);
			}
		}
		foreach (List<AnimationClip> clips in this.preloadAnimationClipResMap.Values)
		{
			for (int j = 0; j < clips.Count; j++)
			{
				UnityEngine.Object.Destroy(clips[j]);
			}
		}
		this.preloadResMap.Clear();
		this.preloadAnimationClipResMap.Clear();
	}

	public GameObject GetObject(int id)
	{
		GameObject result;
		// Zero means no asset. Any other id is looked up under its decimal string, the same key
		// Push(int) loads by.
		if (id != 0)
		{
			result = this.GetObject(id.ToString());
		}
		else
		{
			result = null;
		}
		return result;
	}

	public AnimationClip GetAnimationClip(int id)
	{
		AnimationClip result;
		if (id != 0)
		{
			AnimationClip animationClip = null;
			if (this.preloadAnimationClipResMap.ContainsKey(id))
			{
				List<AnimationClip> list = this.preloadAnimationClipResMap[id];
				// Pops the first clip. The key is removed once its list empties, so ContainsKey
				// also means at least one clip is left.
				animationClip = list[0];
				list.RemoveAt(0);
				if (list.Count <= 0)
				{
					this.preloadAnimationClipResMap.Remove(id);
				}
				result = animationClip;
				return result;
			}
			result = null;
		}
		else
		{
			result = null;
		}
		return result;
	}

	public GameObject GetObject(string name)
	{
		GameObject result;
		if (!string.IsNullOrEmpty(name))
		{
			GameObject gameObject = null;
			if (this.preloadResMap.ContainsKey(name))
			{
				List<GameObject> list = this.preloadResMap[name];
				// Activates the instance that AddRes deactivated before handing it out. Each call
				// consumes one instance: after two pushes of one effect, two GetObject calls
				// succeed and a third returns null.
				gameObject = list[0];
				gameObject.SetActive(true);
				list.RemoveAt(0);
				if (list.Count <= 0)
				{
					this.preloadResMap.Remove(name);
				}
				result = gameObject;
			}
			else
			{
				result = null;
			}
		}
		else
		{
			result = null;
		}
		return result;
	}

	public void StartPush(FightActionModel fightActionModel)
	{
		// Clears the pools first and resets the counters before queueing anything, so callbacks
		// from this push cannot report completion before EndPush.
		this.Clear();
		this.isPushing = true;
		this.loadRequestCount = 0;
		this.isLoadComplete = false;
		SkillProcConf skillProcConf = fightActionModel.skillProcConf;
		// On LOW quality the attack effect is still loaded for action types 5 and 2.
		if (SingletonInstance<SettingManager>.Instance.GameQuality != GameQualityType.LOW || fightActionModel.Type == 5 || fightActionModel.Type == 2)
		{
			this.Push(skillProcConf.attackEffect);
		}
		if (fightActionModel.IsPlayAttackSkillCamera())
		{
			string[] cameraPathList = skillProcConf.cameraPathList;
			for (int i = 0; i < cameraPathList.Length; i++)
			{
				string text = cameraPathList[i];
				this.Push(text, "SkillCameraPath");
			}
			this.Push(skillProcConf.cameraEffect);
		}
		if (skillProcConf.beAttackModelList != null)
		{
			foreach (BeAttackModel beAttackModel in skillProcConf.beAttackModelList)
			{
				if (beAttackModel != null)
				{
					this.Push(beAttackModel.shakeAnimationId, "CameraShake");
				}
			}
		}
		if (skillProcConf.skillEffectModelList != null && SingletonInstance<SettingManager>.Instance.GameQuality != GameQualityType.LOW)
		{
			// Loads one copy of every skill effect per action event and per target; an event count
			// of 0 counts as 1. For example, 0 events, 2 targets and 3 effects queue 6 loads.
			for (int j = (skillProcConf.actionEventCount != 0) ? skillProcConf.actionEventCount : 1; j > 0; j--)
			{
				for (int k = 0; k < fightActionModel.fightBeAttackModelList.Count; k++)
				{
					for (int l = 0; l < skillProcConf.skillEffectModelList.Count; l++)
					{
						SkillEffectModel skillEffectModel = skillProcConf.skillEffectModelList[l];
						this.Push(skillEffectModel.skillEffect);
					}
				}
			}
		}
		int count = fightActionModel.BattleCastSkillInfo.CopyHeroList.Count;
		for (int m = 0; m < count; m++)
		{
			BattleHeroInfo battleHeroInfo = fightActionModel.BattleCastSkillInfo.CopyHeroList[m];
			// A copied hero with a hero config loads its actionResId model; any other takes
			// actionId from the NPC config. Both names get the "Battle" prefix.
			if (SingletonInstance<ConfigManager>.Instance.heroConfMap.ContainsKey(battleHeroInfo.HeroID))
			{
				HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[battleHeroInfo.HeroID];
				this.Push("Battle" + heroConf.actionResId);
			}
			else
			{
				NpcConf npcConf = SingletonInstance<ConfigManager>.Instance.npcMap[battleHeroInfo.HeroID];
				this.Push("Battle" + npcConf.actionId);
			}
		}
	}

	public void EndPush()
	{
		// Clearing the flag before the check lets a push whose loads are all answered complete at
		// once; otherwise the last callback completes it.
		this.isPushing = false;
		this.CheckPreloadComplete();
	}

	public void Push(int id, string folderName)
	{
		if (id != 0)
		{
			this.loadRequestCount++;
			// Camera shake clips come out of the asset bundle and are instantiated as copies,
			// which Clear can destroy. Other folders deliver a GameObject directly.
			if (folderName == "CameraShake")
			{
				Main.Instance.StartLoadNoDepend(id.ToString(), folderName, delegate(AssetBundle ab, string s)
				{
					// The count drops even when the load returns null, so a missing asset does not
					// block completion.
					this.loadRequestCount--;
					if (ab != null)
					{
						AnimationClip animationClip = UnityEngine.Object.Instantiate(ab.Load(s, typeof(AnimationClip))) as AnimationClip;
						this.AddRes(animationClip, s);
					}
					this.CheckPreloadComplete();
				}, false);
			}
			else
			{
				Main.Instance.StartLoadNoDepend(id.ToString(), folderName, delegate(GameObject go, string s)
				{
					this.loadRequestCount--;
					if (go != null)
					{
						this.AddRes(go, s);
					}
					this.CheckPreloadComplete();
				});
			}
		}
		else
		{
			// A zero id queues nothing but still rechecks completion.
			this.CheckPreloadComplete();
		}
	}

	public void Push(int id)
	{
		if (id != 0)
		{
			this.Push(id.ToString());
		}
		else
		{
			this.CheckPreloadComplete();
		}
	}

	public void Push(string name)
	{
		if (!string.IsNullOrEmpty(name))
		{
			this.loadRequestCount++;
			Main.Instance.StartLoad(name, delegate(GameObject go, string s)
			{
				this.loadRequestCount--;
				if (go != null)
				{
					this.AddRes(go, s);
				}
				this.CheckPreloadComplete();
			});
		}
		else
		{
			this.CheckPreloadComplete();
		}
	}

	public void Push(string name, string folderName)
	{
		int resId;
		// Parses the name as an id; a result of 0 queues nothing.
		GeneralUtils.TryParseInt(name, out resId);
		this.Push(resId, folderName);
	}

	private void AddRes(GameObject go, string s)
	{
		if (go != null)
		{
			go.SetActive(false);
			List<GameObject> list = null;
			if (this.preloadResMap.ContainsKey(s))
			{
				list = this.preloadResMap[s];
			}
			else
			{
				list = new List<GameObject>();
				this.preloadResMap.Add(s, list);
			}
			list.Add(go);
		}
		else if (Global.IsDebug)
		{
			UnityEngine.Debug.Log("Pop fail " + s);
		}
	}

	private void AddRes(AnimationClip go, string s)
	{
		if (go != null)
		{
			int clipId;
			// Keys the clip by the id parsed from the loaded name, which matches the int id that
			// GetAnimationClip receives.
			GeneralUtils.TryParseInt(s, out clipId);
			List<AnimationClip> list = null;
			if (this.preloadAnimationClipResMap.ContainsKey(clipId))
			{
				list = this.preloadAnimationClipResMap[clipId];
			}
			else
			{
				list = new List<AnimationClip>();
				this.preloadAnimationClipResMap.Add(clipId, list);
			}
			list.Add(go);
		}
		else if (Global.IsDebug)
		{
			UnityEngine.Debug.Log("Pop fail " + s);
		}
	}

	private void CheckPreloadComplete()
	{
		if (this.loadRequestCount <= 0 && !this.isPushing)
		{
			this.isLoadComplete = true;
		}
	}
}
