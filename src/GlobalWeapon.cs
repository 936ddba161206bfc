using System;

/// <summary>
/// One owned weapon: its catalogue info, skin and ammo. Every change raises Change.
/// </summary>
public class GlobalWeapon : InventoryItem, IAmmo
{
    public event Action<GlobalWeapon> Change;

    public readonly WeaponInfo Info;

    private AmmoInfo ammo;
    private int skinID;

    // Each weapon holds its own copy of the catalogue's info: a character's weapon may be given a
    // damage of its own (CharacterHelper.GiveCharacterWeapon) without changing anyone else's.
    public GlobalWeapon(WeaponInfo info)
    {
        Info = info.Copy();
        ammo.CountAmmo = info.DefaultCountAmmo;
    }

    public int TYPE
    {
        get
        {
            return Info.ID;
        }
    }

    public int SUBTYPE
    {
        get
        {
            return Info.Type;
        }
    }

    public int SkinID
    {
        get
        {
            return skinID;
        }
        set
        {
            skinID = value;
            OnChange();
        }
    }

    public AmmoInfo Ammo
    {
        get
        {
            return ammo;
        }
    }

    public bool IsFullAmmo
    {
        get
        {
            return ammo.UnlimitAmmo || ammo.FullAmmo >= Info.MaxCountAmmo;
        }
    }

    public bool IsFullEmpty
    {
        get
        {
            return !ammo.UnlimitAmmo && ammo.FullAmmo == 0;
        }
    }

    public bool IsEmptyCage
    {
        get
        {
            return ammo.CurCountAmmoInCage <= 0;
        }
    }

    public bool IsFullCage
    {
        get
        {
            return ammo.CurCountAmmoInCage >= Info.MaxCountAmmoInCage;
        }
    }

    /// <summary>
    /// The reserve never goes below 0 nor lets the whole ammo pass MaxCountAmmo.
    /// </summary>
    public void AddCountAmmo(int count)
    {
        int max = Math.Max(Info.MaxCountAmmo - ammo.CurCountAmmoInCage, 0);
        ammo.CountAmmo = Math.Min(Math.Max(ammo.CountAmmo + count, 0), max);
        OnChange();
    }

    public void AddCages(int count)
    {
        AddCountAmmo(count * Info.MaxCountAmmoInCage);
    }

    public void AddCageAmmo(int count)
    {
        ammo.CurCountAmmoInCage = Math.Min(Math.Max(ammo.CurCountAmmoInCage + count, 0), Info.MaxCountAmmoInCage);
        OnChange();
    }

    /// <summary>
    /// Fills the cage from the reserve; unlimited ammo fills it without taking from the reserve.
    /// </summary>
    public void ReloadCage()
    {
        int need = Info.MaxCountAmmoInCage - ammo.CurCountAmmoInCage;
        if(need <= 0)
        {
            return;
        }
        if(!ammo.UnlimitAmmo)
        {
            need = Math.Min(need, ammo.CountAmmo);
            ammo.CountAmmo -= need;
        }
        ammo.CurCountAmmoInCage += need;
        OnChange();
    }

    public void SetLimitAmmo(bool limit)
    {
        ammo.UnlimitAmmo = !limit;
        OnChange();
    }

    private void OnChange()
    {
        if(Change != null)
        {
            Change(this);
        }
    }
}
