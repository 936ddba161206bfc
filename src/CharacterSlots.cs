using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The objects a character wears or holds, one per slot. Equipping shows the slot's object and
/// unequipping hides it; removing takes it out of the slot.
/// </summary>
public class CharacterSlots
{
    private readonly Dictionary<int, GameObject> slots = new Dictionary<int, GameObject>();

    public bool GetSlot(int slot, out GameObject go)
    {
        return slots.TryGetValue(slot, out go);
    }

    public bool RemoveSlot(int slot, out GameObject go)
    {
        if(slots.TryGetValue(slot, out go))
        {
            slots.Remove(slot);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Replaces what the slot held (the old object is not destroyed) and equips the new one.
    /// </summary>
    public void AddObjectToSlot(int slot, GameObject go)
    {
        slots[slot] = go;
        EquipSlot(slot);
    }

    public bool EquipSlot(int slot)
    {
        return SetActive(slot, true);
    }

    public bool UnequipSlot(int slot)
    {
        return SetActive(slot, false);
    }

    private bool SetActive(int slot, bool state)
    {
        GameObject go;
        if(slots.TryGetValue(slot, out go) && go != null)
        {
            go.SetActive(state);
            return true;
        }
        return false;
    }
}
