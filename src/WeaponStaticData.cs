/*
 * Fills the TemplateStaticData catalogue. Init takes the categories from WeaponDataInit and joins
 * their items, in category order, into one list. It then hands that list with the Weapons/ prefix
 * to InitPrefabs for slot 0, which GetPrefab(id) reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weapon catalogue built from WeaponDataInit, with one game prefab per kind under Weapons/.
/// </summary>
public class WeaponStaticData : TemplateStaticData<WeaponInfo, WeaponData>
{
    public static readonly int CountKinds = Enum.GetValues(typeof(WeaponsKinds)).Length;
    public static readonly int CountSubtypes = (int)WeaponsSubTypes.SPECIAL + 1;
    public const int CountTypePrefabs = 1;

    public WeaponStaticData() : base(CountTypePrefabs)
    {
    }

    protected override void Init(out List<WeaponInfo> itemsList, out List<WeaponData> categoryList)
    {
        categoryList = new List<WeaponData>(WeaponDataInit.Get());
        // CountKinds only sets the starting capacity; the actual count comes from the categories.
        itemsList = new List<WeaponInfo>(CountKinds);
        for(int i = 0; i < categoryList.Count; i++)
        {
            itemsList.AddRange(categoryList[i].Items);
        }
        InitPrefabs(0, itemsList, "Weapons/");
    }

    public GameObject GetPrefab(int id)
    {
        return GetPrefab(id, 0);
    }

    public bool SubtypeByType(WeaponsKinds kind, out WeaponsSubTypes subtype)
    {
        int sub;
        bool result = SubtypeByType((int)kind, out sub);
        // On failure the result is NONE rather than a cast of sub.
        subtype = result ? (WeaponsSubTypes)sub : WeaponsSubTypes.NONE;
        return result;
    }
}
