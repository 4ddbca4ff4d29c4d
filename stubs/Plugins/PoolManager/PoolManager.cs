// Stand-in for PoolManager: named SpawnPools that spawn instances of prefabs and keep despawned ones inactive for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
		// A new GameObject "<name>Pool" carrying the pool, registered under the name until it is destroyed.
		public SpawnPool Create(string poolName)
		{
			var go = new GameObject(poolName + "Pool");
			SpawnPool pool = go.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			Add(poolName, pool);
			return pool;
		}
	}

	public class PrefabPool
	{
		public Transform prefab;
		public int preloadAmount;
		// Preloading happens at once and despawned instances are kept, so these settings are only held.
		public bool preloadTime;
		public int preloadFrames;
		public float preloadDelay;
		public bool cullDespawned;
		public int cullAbove;
		public int cullDelay;
		public int cullMaxPerPass;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool(Transform prefab) { this.prefab = prefab; }
	}

	// The pools' prefab lists were inspector data of the missing scenes: a pool knows each prefab prefabs.txt lists as Prefab/Pool/<name> before its first spawn.
	public class PrefabPoolsDict : Dictionary<string, PrefabPool>
	{
		public new bool ContainsKey(string name) { return base.ContainsKey(name) || Resources.Listed("Prefab/Pool/" + name); }
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";
		public PrefabPoolsDict prefabPools = new PrefabPoolsDict();
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();
		readonly Dictionary<Transform, PrefabPool> owners = new Dictionary<Transform, PrefabPool>();
		bool keep;

		public bool dontDestroyOnLoad
		{
			get { return keep; }
			set { keep = value; if (value) DontDestroyOnLoad(gameObject); }
		}

		// Registers the prefab under its name and makes the preload amount of inactive instances at once.
		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (prefabPools.TryGetValue(prefabPool.prefab.name, out _)) return;
			prefabPools.Add(prefabPool.prefab.name, prefabPool);
			for (int i = prefabPool.despawned.Count; i < prefabPool.preloadAmount; i++)
			{
				Transform inst = NewInstance(prefabPool, Vector3.zero, Quaternion.identity);
				inst.gameObject.SetActive(false);
				prefabPool.despawned.Add(inst);
			}
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			PrefabPool pp;
			if (!prefabPools.TryGetValue(prefabName, out pp))
			{
				// The pools' prefab lists were inspector data of the missing scenes: a name nobody registered
				// spawns the prefab Resources/prefabs.txt gives as Prefab/Pool/<name> (a blank object if unlisted).
				var prefab = Resources.Load<GameObject>("Prefab/Pool/" + prefabName);
				prefab.name = prefabName;
				CreatePrefabPool(pp = new PrefabPool(prefab.transform));
			}
			Transform inst = null;
			while (inst == null && pp.despawned.Count > 0)
			{
				inst = pp.despawned[pp.despawned.Count - 1];
				pp.despawned.RemoveAt(pp.despawned.Count - 1);
				if (inst == null) owners.Remove(inst);
			}
			if (inst == null) inst = NewInstance(pp, pos, rot);
			inst.position = pos;
			inst.rotation = rot;
			pp.spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public bool IsSpawned(Transform instance)
		{
			PrefabPool pp;
			return instance != null && owners.TryGetValue(instance, out pp) && pp.spawned.Contains(instance);
		}

		public void Despawn(Transform instance)
		{
			if (!IsSpawned(instance))
			{
				Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
				return;
			}
			PrefabPool pp = owners[instance];
			pp.spawned.Remove(instance);
			pp.despawned.Add(instance);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
		}

		public void DespawnAll()
		{
			foreach (PrefabPool pp in prefabPools.Values)
			{
				pp.spawned.RemoveAll(t => t == null);
				foreach (Transform inst in pp.spawned.ToArray()) Despawn(inst);
			}
		}

		Transform NewInstance(PrefabPool pp, Vector3 pos, Quaternion rot)
		{
			var go = (GameObject)Instantiate(pp.prefab.gameObject, pos, rot);
			Transform inst = go.transform;
			inst.parent = transform;
			owners[inst] = pp;
			return inst;
		}

		void OnDestroy()
		{
			SpawnPool registered;
			if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this) PoolManager.Pools.Remove(poolName);
		}
	}
}
