// Stand-in for the PoolManager pooling plug-in: SpawnPool, a pool of prefab instances (built on the engine stand-in).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
    // Registered under this name on Awake (the GameObject's name when empty); to set it after
    // AddComponent, add the pool to an inactive GameObject and activate it afterwards.
    public string poolName = "";
    public List<Transform> prefabs = new List<Transform>();

    readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
    readonly List<Transform> despawned = new List<Transform>();

    void Awake()
    {
        if (string.IsNullOrEmpty(poolName))
            poolName = gameObject.name;
        PoolManager.Pools[poolName] = this;
    }

    void OnDestroy()
    {
        SpawnPool pool;
        if (PoolManager.Pools.TryGetValue(poolName, out pool) && ReferenceEquals(pool, this))
            PoolManager.Pools.Remove(poolName);
    }

    public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
    {
        Transform prefab = prefabs.Find(p => p != null && p.name == prefabName);
        if (prefab == null)
            throw new KeyNotFoundException("SpawnPool: no prefab of that name in this pool");
        return Spawn(prefab, pos, rot);
    }

    // Reuses a despawned instance of the prefab, else makes one under the pool.
    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        if (!prefabs.Contains(prefab))
            prefabs.Add(prefab);
        despawned.RemoveAll(t => t == null);
        Transform inst = despawned.Find(t => prefabOf[t] == prefab);
        if (inst == null)
        {
            inst = Instantiate(prefab.gameObject, pos, rot).transform;
            prefabOf[inst] = prefab;
        }
        despawned.Remove(inst);
        inst.parent = transform;
        inst.position = pos;
        inst.rotation = rot;
        inst.gameObject.SetActive(true);
        return inst;
    }

    public void Despawn(Transform instance)
    {
        if (!prefabOf.ContainsKey(instance))
        {
            Debug.LogError("SpawnPool: the object was not spawned by this pool");
            return;
        }
        if (!despawned.Contains(instance))
        {
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }
    }

    public void Despawn(Transform instance, float seconds)
    {
        StartCoroutine(DespawnLater(instance, seconds));
    }

    IEnumerator DespawnLater(Transform instance, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (instance != null)
            Despawn(instance);
    }
}
