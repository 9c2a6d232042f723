using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps recycled instances of each pooled prefab inactive, so Spawn can reuse them instead of
/// instantiating.
/// </summary>
public static class ObjectPool
{
    static Dictionary<Component, List<GameObject>> pooledObjects = new Dictionary<Component, List<GameObject>>();
    static Dictionary<GameObject, Component> spawnedObjects = new Dictionary<GameObject, Component>();

    public static void CreatePool<T>(T prefab) where T : Component
    {
        if (!pooledObjects.ContainsKey(prefab))
        {
            pooledObjects[prefab] = new List<GameObject>();
        }
    }

    /// <summary>
    /// Position and rotation are set before the object becomes active, so OnEnable starts from
    /// there. A prefab without a pool is only instantiated.
    /// </summary>
    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<GameObject> pool;
        if (!pooledObjects.TryGetValue(prefab, out pool))
        {
            return (T)Object.Instantiate(prefab, position, rotation);
        }
        T obj;
        if (pool.Count > 0)
        {
            GameObject ready = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            ready.transform.position = position;
            ready.transform.rotation = rotation;
            ready.SetActive(true);
            obj = ready.GetComponent<T>();
        }
        else
        {
            obj = (T)Object.Instantiate(prefab, position, rotation);
        }
        spawnedObjects[obj.gameObject] = prefab;
        return obj;
    }

    /// <summary>
    /// Takes any component of a spawned object. An object that no pool spawned is destroyed.
    /// </summary>
    public static void Recycle<T>(T obj) where T : Component
    {
        Component prefab;
        if (spawnedObjects.TryGetValue(obj.gameObject, out prefab))
        {
            spawnedObjects.Remove(obj.gameObject);
            pooledObjects[prefab].Add(obj.gameObject);
            obj.gameObject.SetActive(false);
        }
        else
        {
            Object.Destroy(obj.gameObject);
        }
    }

    /// <summary>
    /// How many instances of the prefab are kept ready.
    /// </summary>
    public static int Count<T>(T prefab) where T : Component
    {
        List<GameObject> pool;
        return pooledObjects.TryGetValue(prefab, out pool) ? pool.Count : 0;
    }
}
