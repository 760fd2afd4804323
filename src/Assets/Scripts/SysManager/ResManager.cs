/*
 * Loads an asset from Resources by path as an untyped Object.
 */
using UnityEngine;

public class ResManager : Single<ResManager>
{
    public Object LoadPrefab(string path)
    {
        return Resources.Load(path);
    }
}
