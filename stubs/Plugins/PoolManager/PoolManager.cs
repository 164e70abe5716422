// Replacement of the pool manager add-on: SpawnPools register by name in PoolManager.Pools; Spawn reuses a
// despawned instance of a prefab or makes a new one named like the prefab, puts it where it is asked or,
// with no place given, where the prefab stands, activates it and sends it OnSpawned; Despawn deactivates it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
}

/// <summary>A prefab of a pool and how many instances the pool makes of it when it wakes.</summary>
[Serializable]
public class PrefabPool
{
    public Transform prefab;
    public int preloadAmount;
}

public class SpawnPool : MonoBehaviour
{
    public string poolName = "";
    public List<PrefabPool> prefabPools = new List<PrefabPool>();
    public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
    readonly Dictionary<Transform, List<Transform>> instances = new Dictionary<Transform, List<Transform>>();
    readonly HashSet<Transform> spawned = new HashSet<Transform>();

    void Awake()
    {
        PoolManager.Pools[poolName] = this;
        foreach (PrefabPool p in prefabPools)
        {
            prefabs[p.prefab.name] = p.prefab;
            for (int i = 0; i < p.preloadAmount; i++) Make(p.prefab).gameObject.SetActiveRecursively(false);
        }
    }

    Transform Make(Transform prefab)
    {
        Transform t = (Transform)Instantiate(prefab);
        t.name = prefab.name;
        t.parent = transform;
        List<Transform> list;
        if (!instances.TryGetValue(prefab, out list)) instances[prefab] = list = new List<Transform>();
        list.Add(t);
        return t;
    }

    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        Transform instance = Take(prefab);
        instance.position = pos;
        instance.rotation = rot;
        return Activate(instance);
    }

    public Transform Spawn(Transform prefab)
    {
        Transform instance = Take(prefab);
        instance.position = prefab.position;
        return Activate(instance);
    }

    Transform Take(Transform prefab)
    {
        Transform instance = null;
        List<Transform> list;
        if (instances.TryGetValue(prefab, out list))
            foreach (Transform t in list)
                if (t != null && !spawned.Contains(t)) { instance = t; break; }
        if (instance == null) instance = Make(prefab);
        spawned.Add(instance);
        return instance;
    }

    Transform Activate(Transform instance)
    {
        instance.gameObject.SetActiveRecursively(true);
        instance.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
        return instance;
    }

    public void Despawn(Transform instance)
    {
        spawned.Remove(instance);
        instance.gameObject.SetActiveRecursively(false);
    }
}
