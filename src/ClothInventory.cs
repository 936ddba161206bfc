/*
 * Records which cloth kinds a character owns and which cloth is worn in each slot, with one
 * spawned view per worn slot. Owning and wearing are tracked apart. AddClothes and RemoveClothes
 * change ownership, and Dress works from the cloth data alone. Put and Undress keep dressed, views
 * and the Change event in step. InitForKostils must run first for the character-root anchor
 * fallback to exist.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The clothes a character owns and wears: one cloth per slot, its game prefab put on the slot's
/// anchor. AddCloth reports owning (true) or losing (false) a kind, Change dressing or undressing.
/// </summary>
public class ClothInventory
{
    const int GamePrefab = 0;

    readonly CharacterAnchors anchors;
    readonly HashSet<ClothKinds> owned = new HashSet<ClothKinds>();
    readonly Dictionary<ClothesSlotType, ClothInfo> dressed = new Dictionary<ClothesSlotType, ClothInfo>();
    readonly Dictionary<ClothesSlotType, GameObject> views = new Dictionary<ClothesSlotType, GameObject>();
    CharacterInfo character;

    public event Action<ClothInfo, bool> Change;
    public event Action<ClothKinds, bool> AddCloth;

    public ClothInventory(CharacterSlots slots, CharacterAnchors anchors)
    {
        this.anchors = anchors;
    }

    public void InitForKostils(CharacterInfo chara)
    {
        character = chara;
    }

    public bool GetClothStatus(ClothKinds kind)
    {
        return owned.Contains(kind);
    }

    public bool GetClothDressStatus(ClothKinds kind)
    {
        ClothInfo info;
        // An unknown kind is looked up under the BODY slot, and the match then depends on the worn
        // cloth's ID equaling the kind.
        return dressed.TryGetValue(Slot(kind), out info) && info.ID == (int)kind;
    }

    public void AddClothes(ClothKinds kind)
    {
        // HashSet.Add returns false for a kind already owned, so AddCloth fires only on the first
        // add.
        if (owned.Add(kind) && AddCloth != null)
            AddCloth(kind, true);
    }

    public void AddAndDress(ClothKinds kind)
    {
        AddClothes(kind);
        Dress(kind, true);
    }

    public void RemoveClothes(ClothKinds kind)
    {
        // Takes the cloth off before dropping ownership; AddCloth(false) fires only if the kind
        // was owned.
        Dress(kind, false);
        if (owned.Remove(kind) && AddCloth != null)
            AddCloth(kind, false);
    }

    /// <summary>
    /// Putting on a cloth takes off the one in its slot first.
    /// </summary>
    public void Dress(ClothKinds kind, bool state)
    {
        ClothInfo info = StaticDataObjects.Clothes.GetInfo((int)kind);
        if (info == null)
            return;
        ClothesSlotType slot = info.SlotType;
        ClothInfo current;
        bool worn = dressed.TryGetValue(slot, out current);
        if (state)
        {
            // Wearing the same cloth again changes nothing and raises no event.
            if (worn && current.ID == info.ID)
                return;
            // A different cloth in the slot is taken off first, so listeners get Change(old,
            // false) before Change(new, true).
            if (worn)
                Undress(slot, current);
            Put(slot, info);
        }
        else if (worn && current.ID == info.ID)
        {
            // Undressing only happens when this exact cloth is the one worn.
            Undress(slot, current);
        }
    }

    ClothesSlotType Slot(ClothKinds kind)
    {
        ClothInfo info = StaticDataObjects.Clothes.GetInfo((int)kind);
        return info != null ? info.SlotType : ClothesSlotType.BODY;
    }

    void Put(ClothesSlotType slot, ClothInfo info)
    {
        // Recorded as worn even when no prefab exists, in which case no view is spawned.
        dressed[slot] = info;
        GameObject prefab = StaticDataObjects.Clothes.GetPrefab(info.ID, GamePrefab);
        if (prefab != null)
        {
            Transform anchor = anchors.GetAnchor((int)slot);
            if (anchor == null && character != null)
                anchor = character.TF;
            // Parented to the anchor so the view follows the body.
            GameObject view = UnityEngine.Object.Instantiate(prefab, anchor.position, anchor.rotation, anchor);
            views[slot] = view;
        }
        if (Change != null)
            Change(info, true);
    }

    void Undress(ClothesSlotType slot, ClothInfo info)
    {
        dressed.Remove(slot);
        GameObject view;
        if (views.TryGetValue(slot, out view))
        {
            // Removed from the map before destroying, so views always reflects what is still worn.
            views.Remove(slot);
            if (view != null)
                UnityEngine.Object.Destroy(view);
        }
        if (Change != null)
            Change(info, false);
    }
}
