/// <summary>
/// Catalogue entry of one weapon kind; ID is the WeaponsKinds value and Type its subtype. The
/// setters return the entry so a definition reads as one chain.
/// </summary>
public class WeaponInfo : IdentifierClass, IRangeWeaponInfo
{
    public int DefaultCountAmmo;

    public int MaxCountAmmoInCage;
    public int MaxCountAmmo;
    public float Reload;
    public float Fire;

    public float MinDispersion;
    public float MaxDispersion;
    public float StepDispersion;
    public float RecoveryDispersion;

    public float Damage;

    public ProjectileType TypeProjectile;
    public float Speed;
    public float Impulse;
    public float MaxDistance;
    public int CountProjectiles = 1;

    public int SlotType;
    public bool Melee;
    public bool TwoHands;

    public WeaponInfo()
    {
        ID = int.MinValue;
        Type = int.MinValue;
    }

    public WeaponInfo(int id, int defaultCountAmmo, string name)
    {
        ID = id;
        Type = int.MinValue;
        Name = name;
        DefaultCountAmmo = defaultCountAmmo;
    }

    public float ReloadTime
    {
        get
        {
            return Reload;
        }
    }

    public float FireTime
    {
        get
        {
            return Fire;
        }
    }

    public float AttackTime
    {
        get
        {
            return Fire;
        }
    }

    public WeaponInfo SetBaseData(int maxCountAmmoInCage, int maxCountAmmo, float reloadTime, float fireTime)
    {
        MaxCountAmmoInCage = maxCountAmmoInCage;
        MaxCountAmmo = maxCountAmmo;
        Reload = reloadTime;
        Fire = fireTime;
        return this;
    }

    /// <summary>
    /// Each shot adds step to the spread up to max; it falls back to min by recovery per second.
    /// </summary>
    public WeaponInfo SetDispersion(float min, float max, float step, float recovery)
    {
        MinDispersion = min;
        MaxDispersion = max;
        StepDispersion = step;
        RecoveryDispersion = recovery;
        return this;
    }

    public WeaponInfo SetDamage(float damage)
    {
        Damage = damage;
        return this;
    }

    public WeaponInfo SetProjectile(int projectile, float speed, float impulse, float maxDistance, int countProjectiles)
    {
        TypeProjectile = (ProjectileType)projectile;
        Speed = speed;
        Impulse = impulse;
        MaxDistance = maxDistance;
        CountProjectiles = countProjectiles;
        return this;
    }

    public WeaponInfo SetMisc(int slotType, bool melee, bool twoHands)
    {
        SlotType = slotType;
        Melee = melee;
        TwoHands = twoHands;
        return this;
    }

    public WeaponInfo Copy()
    {
        return (WeaponInfo)MemberwiseClone();
    }
}
