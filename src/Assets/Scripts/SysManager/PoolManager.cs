/*
 * Reuses instantiated prefabs by name. GetObject takes a pooled copy or instantiates a fresh one
 * from ResManager; either way it activates it and tracks it in carAIactive. HideObject deactivates
 * and untracks an object, and returns it to its name's pool only if GetObject made it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : Single<PoolManager>
{
    public List<GameObject> carAIactive = new List<GameObject>();

    Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    Dictionary<GameObject, string> names = new Dictionary<GameObject, string>();

    public void InitAllPool()
    {
        // Forgets the pools but does not destroy the objects in them.
        pools.Clear();
        names.Clear();
    }

    public GameObject GetObject(string name, bool isAI)
    {
        GameObject go = null;
        List<GameObject> pool;
        if (pools.TryGetValue(name, out pool))
        {
            // A pooled object destroyed since compares equal to null, so it is dropped until a
            // live one turns up.
            while (go == null && pool.Count > 0)
            {
                go = pool[0];
                pool.RemoveAt(0);
            }
        }
        if (go == null)
        {
            go = (GameObject)Object.Instantiate(ResManager.Instance.LoadPrefab(name));
            names[go] = name;
        }
        go.SetActive(true);
        carAIactive.Add(go);
        return go;
    }

    public void HideObject(GameObject go, bool isAI)
    {
        go.SetActive(false);
        carAIactive.Remove(go);
        string name;
        // An object not made by GetObject is only deactivated, never pooled.
        if (names.TryGetValue(go, out name))
        {
            if (!pools.ContainsKey(name))
            {
                pools[name] = new List<GameObject>();
            }
            pools[name].Add(go);
        }
    }
}
