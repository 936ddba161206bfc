/*
 * Base class for a catalogue. A subclass fills the items and categories in Init and registers
 * Resources paths for each prefab type with InitPrefabs. GetPrefab then loads each prefab once and
 * caches it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A catalogue: items with their categories, and one prefab set per prefab type. Prefabs are
/// loaded from Resources the first time they are asked for.
/// </summary>
public abstract class TemplateStaticData<TInfo, TData> where TInfo : IdentifierClass where TData : TemplateData<TInfo>
{
    /// <summary>
    /// Both arrays are indexed by prefab type and keyed by item ID; type must be below
    /// countPrefabTypes.
    /// </summary>
    private readonly Dictionary<int, string>[] prefabPaths;
    private readonly Dictionary<int, GameObject>[] prefabs;
    private readonly List<TInfo> items;
    private readonly List<TData> categories;

    protected TemplateStaticData(int countPrefabTypes)
    {
        prefabPaths = new Dictionary<int, string>[countPrefabTypes];
        prefabs = new Dictionary<int, GameObject>[countPrefabTypes];
        for (int i = 0; i < countPrefabTypes; i++)
        {
            prefabPaths[i] = new Dictionary<int, string>();
            prefabs[i] = new Dictionary<int, GameObject>();
        }
        // Init runs from this base constructor, before the subclass constructor body, so it must
        // not rely on fields that the body sets.
        Init(out items, out categories);
    }

    protected abstract void Init(out List<TInfo> itemsList, out List<TData> categoryList);

    /// <summary>
    /// The path of each item's prefab is the prefix followed by its Name, its ID, or both.
    /// </summary>
    protected void InitPrefabs(int type, List<TInfo> list, string path, bool byName = true, bool byID = false)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // The prefix "Weapons/", Name "Pistol" and ID 3 give "Weapons/Pistol", or
            // "Weapons/Pistol3" when byID is also set; a repeated ID overwrites the earlier path.
            prefabPaths[type][list[i].ID] = path + (byName ? list[i].Name : string.Empty) + (byID ? list[i].ID.ToString() : string.Empty);
        }
    }

    public TInfo GetInfo(int id)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].ID == id)
            {
                return items[i];
            }
        }
        return null;
    }

    public TData GetData(int type)
    {
        for (int i = 0; i < categories.Count; i++)
        {
            if (categories[i].ID == type)
            {
                return categories[i];
            }
        }
        return null;
    }

    public GameObject GetPrefab(int id, int type)
    {
        GameObject prefab;
        if (prefabs[type].TryGetValue(id, out prefab))
        {
            return prefab;
        }
        string path;
        if (!prefabPaths[type].TryGetValue(id, out path))
        {
            return null;
        }
        prefab = Resources.Load<GameObject>(path);
        // A failed load is not cached, so the next call tries again.
        if (prefab != null)
        {
            prefabs[type][id] = prefab;
        }
        return prefab;
    }

    public bool SubtypeByType(int id, out int subType)
    {
        TInfo info = GetInfo(id);
        // An unknown ID gives int.MinValue and false.
        subType = info == null ? int.MinValue : info.Type;
        return info != null;
    }
}
