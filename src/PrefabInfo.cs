/*
 * Describes a prefab by ID and Resources path, and either keeps it loaded or loads it on each
 * request, depending on Cache.
 */
using UnityEngine;

public class PrefabInfo
{
    public int ID;
    public string Path;
    public GameObject Prefab;
    bool cache;

    public bool Cache
    {
        get
        {
            return cache;
        }
        set
        {
            cache = value;
            if (cache)
            {
                // An already assigned Prefab is kept rather than reloaded.
                if (Prefab == null)
                {
                    Prefab = Resources.Load(Path, typeof(GameObject)) as GameObject;
                }
            }
            else
            {
                Prefab = null;
            }
        }
    }

    public GameObject Get()
    {
        // Without caching, each call goes back to Resources.Load.
        return Cache ? Prefab : Resources.Load(Path, typeof(GameObject)) as GameObject;
    }
}
