// Stand-in for PoolManager (PathologicalGames): pools that really spawn, reuse and despawn copies of the prefabs a level registers.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		// A pool whose poolName was set after its Awake is found by a search of the live pools.
		public SpawnPool this[string poolName]
		{
			get
			{
				SpawnPool pool;
				if (TryGetValue(poolName, out pool))
				{
					return pool;
				}
				throw new KeyNotFoundException("PoolManager: no pool named " + poolName);
			}
		}

		public bool TryGetValue(string poolName, out SpawnPool pool)
		{
			if (pools.TryGetValue(poolName, out pool) && pool != null && pool.poolName == poolName)
			{
				return true;
			}
			pools.Remove(poolName);
			foreach (Object o in Object.FindObjectsOfType(typeof(SpawnPool)))
			{
				SpawnPool p = (SpawnPool)o;
				if (p.poolName == poolName)
				{
					pools[poolName] = pool = p;
					return true;
				}
			}
			pool = null;
			return false;
		}

		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
			pool.poolName = poolName;
			pools[poolName] = pool;
			return pool;
		}

		internal void Add(SpawnPool pool)
		{
			pools[pool.poolName] = pool;
		}

		internal void Remove(SpawnPool pool)
		{
			SpawnPool p;
			if (pools.TryGetValue(pool.poolName, out p) && ReferenceEquals(p, pool))
			{
				pools.Remove(pool.poolName);
			}
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName = "";

		private class PrefabPool
		{
			public Transform prefab;
			public int count;
			public readonly List<Transform> spawned = new List<Transform>();
			public readonly List<Transform> despawned = new List<Transform>();
		}

		private readonly Dictionary<string, PrefabPool> byName = new Dictionary<string, PrefabPool>();
		private readonly Dictionary<Transform, PrefabPool> byInstance = new Dictionary<Transform, PrefabPool>(ReferenceEqualityComparer.Instance);

		private void Awake()
		{
			if (string.IsNullOrEmpty(poolName))
			{
				// PoolManager also removes "(Clone)" from the derived name, but this stub takes
				// out only "Pool", so a pool on an object named "EnemyPool(Clone)" registers as
				// "Enemy(Clone)".
				poolName = gameObject.name.Replace("Pool", "");
			}
			PoolManager.Pools.Add(this);
		}

		private void OnDestroy()
		{
			PoolManager.Pools.Remove(this);
		}

		// Registers a prefab; Spawn by name finds it by its GameObject's name.
		public void Add(Transform prefab)
		{
			PrefabPool pp;
			if (!byName.TryGetValue(prefab.name, out pp))
			{
				byName[prefab.name] = pp = new PrefabPool();
			}
			pp.prefab = prefab;
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, prefab.position, prefab.rotation, null);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
		{
			return Spawn(prefab, pos, rot, null);
		}

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			PrefabPool pp;
			if (!byName.TryGetValue(prefab.name, out pp) || pp.prefab != prefab)
			{
				Add(prefab);
				pp = byName[prefab.name];
			}
			return Spawn(pp, pos, rot, parent);
		}

		public Transform Spawn(string prefabName)
		{
			PrefabPool pp = Find(prefabName);
			return pp == null ? null : Spawn(pp, pp.prefab.position, pp.prefab.rotation, null);
		}

		public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
		{
			PrefabPool pp = Find(prefabName);
			return pp == null ? null : Spawn(pp, pos, rot, null);
		}

		private PrefabPool Find(string prefabName)
		{
			PrefabPool pp;
			if (byName.TryGetValue(prefabName, out pp))
			{
				return pp;
			}
			Debug.LogError("SpawnPool " + poolName + ": no prefab named " + prefabName);
			return null;
		}

		private Transform Spawn(PrefabPool pp, Vector3 pos, Quaternion rot, Transform parent)
		{
			pp.despawned.RemoveAll(t => t == null);
			pp.spawned.RemoveAll(t => t == null);
			Transform inst;
			if (pp.despawned.Count > 0)
			{
				inst = pp.despawned[0];
				pp.despawned.RemoveAt(0);
			}
			else
			{
				inst = (Transform)Instantiate(pp.prefab, pos, rot);
				inst.name = pp.prefab.name + (++pp.count).ToString("000");
				byInstance[inst] = pp;
			}
			inst.parent = parent != null ? parent : transform;
			inst.position = pos;
			inst.rotation = rot;
			pp.spawned.Add(inst);
			inst.gameObject.SetActive(true);
			inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			PrefabPool pp;
			if (instance == null || !byInstance.TryGetValue(instance, out pp) || !pp.spawned.Remove(instance))
			{
				Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool");
				return;
			}
			instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
			pp.despawned.Add(instance);
		}
	}
}
