/*
 * Wraps one PathologicalGames SpawnPool that is created from a Resources prefab (a battle variant
 * or a normal one) and placed under the current scene's UI layer. Setup builds it once until Clear
 * destroys it; until then every pooling call returns null or false. Prefabs are registered under
 * their GameObject name, then spawned by that name and returned by despawning their transform.
 */
using PathologicalGames;
using System;
using System.Linq;
using UnityEngine;

public class PrefabPoolManager
{
	private static PrefabPoolManager instance;

	private SpawnPool spawnPool;

	private GameObject pool;

	private bool isSetup;

	public static PrefabPoolManager Instance
	{
		get
		{
			if (PrefabPoolManager.instance == null)
			{
				PrefabPoolManager.instance = new PrefabPoolManager();
			}
			return PrefabPoolManager.instance;
		}
	}

	public GameObject Pool
	{
		get
		{
			return this.pool;
		}
		set
		{
			this.pool = value;
		}
	}

	public void Setup()
	{
		// Repeated Setup calls do nothing until Clear resets isSetup.
		if (!this.isSetup)
		{
			if (SceneManager.Instance.SceneType == SceneEnum.BATTLE)
			{
				this.pool = (UnityEngine.Object.Instantiate(Resources.Load("UI/pool")) as GameObject);
				this.spawnPool = this.pool.GetComponent<SpawnPool>();
			}
			else
			{
				this.pool = (UnityEngine.Object.Instantiate(Resources.Load("UI/NormalPool")) as GameObject);
				this.spawnPool = this.pool.GetComponent<SpawnPool>();
			}
			// Requires a loaded scene, since Scene.UILayer is read without a null check.
			this.pool.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
			this.isSetup = true;
		}
	}

	public void Clear()
	{
		this.isSetup = false;
		UnityEngine.Object.Destroy(this.pool);
		this.pool = null;
		this.spawnPool = null;
	}

	/// <summary>
	/// Returns true only when a new per-prefab pool was created. It returns false when no pool is
	/// set up, when a prefab with that name is already registered, or when an equal options entry
	/// already exists. Defaults: preload 2, at most 5 instances, and cullAbove, cullDelay and
	/// cullMaxPerPass of 5 each.
	/// </summary>
	public bool Register(GameObject go, int preloadAmount = 2, bool limitInstances = true, bool limitFIFO = false, int limitAmount = 5, bool cullDespawned = true, int cullAbove = 5, int cullDelay = 5, int cullMaxPerPass = 5)
	{
		if (this.spawnPool != null && !this.spawnPool.prefabs.ContainsKey(go.name))
		{
			PrefabPool prefabPool = new PrefabPool(go.transform);
			if (!this.spawnPool._perPrefabPoolOptions.Contains(prefabPool))
			{
				prefabPool.preloadAmount = preloadAmount;
				prefabPool.limitInstances = limitInstances;
				prefabPool.limitFIFO = limitFIFO;
				prefabPool.limitAmount = limitAmount;
				prefabPool.cullDespawned = cullDespawned;
				prefabPool.cullAbove = cullAbove;
				prefabPool.cullDelay = cullDelay;
				prefabPool.cullMaxPerPass = cullMaxPerPass;
				prefabPool.spawnPool = this.spawnPool;
				this.spawnPool._perPrefabPoolOptions.Add(prefabPool);
				this.spawnPool.CreatePrefabPool(prefabPool);
				return true;
			}
		}
		return false;
	}

	public GameObject GetGameObject(string name)
	{
		// Unity's bool conversion is false when the component is null or destroyed.
		if (this.spawnPool && this.spawnPool.prefabs.ContainsKey(name))
		{
			Transform transform = this.spawnPool.Spawn(name);
			if (transform)
			{
				return transform.gameObject;
			}
		}
		return null;
	}

	public bool ReturnGameObject(GameObject go)
	{
		return this.spawnPool && this.spawnPool.Despawn(go.transform);
	}

	public bool ReturnOrRegisterGameObject(GameObject go, int preloadAmount = 2)
	{
		// An object the pool does not accept back is registered as a prefab itself, with the same
		// defaults as Register.
		return this.ReturnGameObject(go) || this.Register(go, preloadAmount, true, false, 5, true, 5, 5, 5);
	}

	public void DespawnAll()
	{
		if (this.spawnPool)
		{
			this.spawnPool.DespawnAll();
		}
	}
}
