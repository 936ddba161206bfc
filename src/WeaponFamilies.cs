using System.Collections.Generic;

/// <summary>
/// The weapon families of one inventory, one per subtype, created when the first weapon of the
/// subtype is added. Kinds are mapped to subtypes through the weapon catalogue.
/// </summary>
public class WeaponFamilies
{
    private readonly List<WeaponsFamily> families;

    public WeaponFamilies(int capacity)
    {
        families = new List<WeaponsFamily>(capacity);
    }

    /// <summary>
    /// All available weapons in all families.
    /// </summary>
    public int Count
    {
        get
        {
            int res = 0;
            for(int i = 0; i < families.Count; i++)
            {
                res += families[i].Count;
            }
            return res;
        }
    }

    private WeaponsFamily GetFamily(int subtype)
    {
        for(int i = 0; i < families.Count; i++)
        {
            if(families[i].ID == subtype)
            {
                return families[i];
            }
        }
        return null;
    }

    private WeaponsFamily GetFamilyByType(int type)
    {
        int subtype;
        return StaticDataObjects.Weapons.SubtypeByType(type, out subtype) ? GetFamily(subtype) : null;
    }

    public GlobalWeapon GetObjectByType(int type)
    {
        var family = GetFamilyByType(type);
        return family == null ? null : family.GetObject(type);
    }

    public bool TryGetObjectByType(int type, out GlobalWeapon weapon)
    {
        weapon = GetObjectByType(type);
        return weapon != null;
    }

    public bool CheckByType(int type)
    {
        return GetObjectByType(type) != null;
    }

    public bool AddObjectByType(int type)
    {
        int subtype;
        if(!StaticDataObjects.Weapons.SubtypeByType(type, out subtype))
        {
            return false;
        }
        var family = GetFamily(subtype);
        if(family == null)
        {
            family = new WeaponsFamily(subtype);
            families.Add(family);
        }
        return family.AddObject(type);
    }

    public bool RemoveObjectByType(int type, out GlobalWeapon weapon)
    {
        var family = GetFamilyByType(type);
        weapon = family == null ? null : family.GetObject(type);
        return weapon != null && family.RemoveObject(type);
    }

    public GlobalWeapon GetChosenWeapon(int subtype)
    {
        var family = GetFamily(subtype);
        return family == null ? null : family.CurrentChosen;
    }

    /// <summary>
    /// Makes the kind the chosen one of its family; false when the kind is not owned.
    /// </summary>
    public bool SetCurrentChosenSubtypeByType(int type)
    {
        var family = GetFamilyByType(type);
        return family != null && family.SetCurrentChosenType(type);
    }

    public bool CheckCurrentChosenSubtype(int subtype)
    {
        return GetChosenWeapon(subtype) != null;
    }

    /// <summary>
    /// Writes the chosen weapon of each family, as far as the array holds, and returns how many.
    /// </summary>
    public int GetCurrentChoosedInFamilies(ref GlobalWeapon[] weapons)
    {
        int count = 0;
        for(int i = 0; i < families.Count && count < weapons.Length; i++)
        {
            var chosen = families[i].CurrentChosen;
            if(chosen != null)
            {
                weapons[count++] = chosen;
            }
        }
        return count;
    }

    public int GetAllWeapons(ref GlobalWeapon[] weapons)
    {
        int count = 0;
        for(int i = 0; i < families.Count; i++)
        {
            count += families[i].GetAll(ref weapons, count);
        }
        return count;
    }

    public int GetAllWeaponsInFamily(int subtype, ref GlobalWeapon[] weapons)
    {
        var family = GetFamily(subtype);
        return family == null ? 0 : family.GetAll(ref weapons, 0);
    }
}
