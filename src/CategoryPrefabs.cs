/*
 * Holds one category's PrefabInfo entries and returns the prefab whose ID matches, searching the
 * array in order.
 */
using UnityEngine;

public class CategoryPrefabs
{
    public PrefabInfo[] Prefabs;

    /// <summary>
    /// Slots start null and must be filled before Get is called.
    /// </summary>
    public CategoryPrefabs(int count = 0)
    {
        Prefabs = new PrefabInfo[count];
    }

    public GameObject Get(int _ID)
    {
        for (int i = 0; i < Prefabs.Length; i++)
        {
            if (Prefabs[i].ID == _ID)
            {
                return Prefabs[i].Get();
            }
        }
        // With no match, Unity creates a new empty GameObject in the active scene.
        return new GameObject();
    }
}
