/*
 * One subtype family of GlobalWeapon objects that acts as its own pool: Get builds a new weapon
 * from StaticDataObjects info for an id, and Return does nothing. It tracks the chosen weapon id.
 * An add made while Count is zero picks that id, and removing the chosen weapon moves the choice
 * to the first stored weapon or to -1. Count and GetAll consider only weapons whose Available is
 * above zero.
 */
using UnityEngine;

public sealed class WeaponsFamily : ImprovedObjectsFamily<GlobalWeapon>, IGenericPoolByIntID<GlobalWeapon>
{
    private int curChosenType = -1;

    public WeaponsFamily(int subtype, int capacity=5)
        :base(subtype, null, capacity)
    {
        ObjectModule = this;
    }

    protected override bool CheckID(int id, GlobalWeapon obj)
    {
        return  obj.Info.ID == id;
    }

    public override bool AddObject(int id)
    {
        // Count counts only available weapons, so a family holding only weapons with Available 0
        // still takes the new id as chosen.
        int countBefore = Count;
        if ( base.AddObject(id) ) {
            if(countBefore == 0) {
                curChosenType = id;
            }
            return true;
        }
        return false;
    }

    public override bool RemoveObject(int id)
    {
        if ( base.RemoveObject(id) ) {
            if(curChosenType == id) {
                if(Count == 0) {
                    curChosenType = -1;
                } else {
                    // Count being zero here also covers the case where only unavailable weapons
                    // remain.
                    curChosenType = Objects[0].TYPE;
                }
            }
            return true;
        }
        return false;
    }

    public override int Count
    {
        get
        {
            int res = 0;
            GlobalWeapon w;
            for(int i = lastIndex - 1; i >= 0; i--) {
                w = Objects[i];
                if(w.Available > 0) {
                    res++;
                }
            }
            return res;
        }
    }

    public int CurrentChosenType { get { return curChosenType; } }

    public bool SetCurrentChosenType(int id)
    {
        int idx;
        var found = GetIndexByID(id, out idx);
        if(found) {
            curChosenType = id;
        }
        return found;
    }

    public int GetAll(ref GlobalWeapon[] allCurrentChoosedInFamilies, int curCount)
    {
        // A null or empty array returns 0 without writing anything.
        if(allCurrentChoosedInFamilies == null || allCurrentChoosedInFamilies.Length == 0) {
            return 0;
        }
        int count = allCurrentChoosedInFamilies.Length;
        int res = 0;
        for(int i = lastIndex - 1; i >= 0; i--) {
            // Writing stops when the array is full. Example: with length 4, curCount 2 and three
            // available weapons, two are written and 2 is returned.
            if(curCount + res == count) {
                break;
            }
            // Only available weapons are written, as Count counts them.
            if(Objects[i].Available <= 0) {
                continue;
            }
            allCurrentChoosedInFamilies[curCount + res] = Objects[i];
            res++;
        }
        return res;
    }
    
    public GlobalWeapon CurrentChosen
    {
        get
        {
            return GetObject(curChosenType);
        }
    }

    public void Return(GlobalWeapon obj)
    {
    }

    public bool Get(int id, out GlobalWeapon obj)
    {
        obj = new GlobalWeapon(StaticDataObjects.Weapons.GetInfo(id));
        // new never yields null, so this always returns true.
        return obj != null;
    }
}
