/*
 * Tracks a vehicle's health through its damage states. SetDamage lowers Life and raises Change and
 * NewChange. Once Life falls to the FireLevel share of MaxLifes it also lights a fire, which
 * Update keeps feeding back into SetDamage every frame; at zero it runs Death. Repair and
 * SetDefault raise Life again and put the fire out above the threshold, and Death tears the
 * vehicle down in a fixed order.
 */
using System;
using UnityEngine;
using CARS.VisualEffects;

/// <summary>
/// A vehicle's health. Below FireLevel of the maximum it catches fire and burns down; at zero it
/// explodes: its passengers are thrown out, a wreck takes its place and it is deactivated.
/// </summary>
public class CarLife : MonoBehaviour, ILife, IDamageReceiver
{
    /// <summary>Raised when any vehicle dies; cleared when the city restarts.</summary>
    public static event Action<CarLife> GlobalDeath;

    /// <summary>
    /// Drops every GlobalDeath subscriber at once; being static, the event otherwise outlives the
    /// objects that subscribed.
    /// </summary>
    public static void ResetGlobalEvents()
    {
        GlobalDeath = null;
    }

    public float MaxLifes = 100;
    [Range(0, 1)]
    public float FireLevel = 0.3f;
    public float BurnPerSecond = 5;
    public Transform FirePoint;
    public bool Immortal;

    public event EventHandler<LifeArgs> Change;
    public event Action<MonoBehaviour, LifeArgs> NewChange;
    public event Action<GameObject> OnDeath;

    public float Life { get; private set; }
    public float HealthPoints { get { return Life; } }
    public bool Lived { get { return Life > 0; } }
    public bool IsFire { get; private set; }
    public bool CanDamage { get { return Lived && !Immortal; } }

    /// <summary>
    /// One args object is reused for every change, so a listener that keeps it sees the later
    /// values after the next change.
    /// </summary>
    private readonly LifeArgs args = new LifeArgs();
    private GameObject fire;

    ValueInfo IHealth.HealthPoints
    {
        get { return new ValueInfo { Value = Life, Max = MaxLifes }; }
        set
        {
            // Sets maximum and current health directly, without the fire or death checks that
            // SetDamage makes.
            MaxLifes = value.Max;
            Life = value.Value;
            RaiseChange();
        }
    }

    ValueInfo IArmor.ArmorPoints { get; set; }

    private void Awake()
    {
        Life = MaxLifes;
    }

    private void Update()
    {
        if (IsFire)
        {
            // With the defaults, a fire lit at 30 of 100 life burns 5 per second and so reaches
            // zero in about 6 seconds; Immortal or dead cars take no burn because SetDamage checks
            // CanDamage.
            SetDamage(BurnPerSecond * Time.deltaTime);
        }
    }

    public void SetDamage(float dmg)
    {
        if (!CanDamage)
        {
            return;
        }
        // Clamped at 0 so an oversized hit never leaves Life negative; Change is raised before
        // Death so listeners still see the zero value.
        Life = Mathf.Max(0, Life - dmg);
        RaiseChange();
        if (Life <= 0)
        {
            Death();
        }
        else if (!IsFire && Life <= MaxLifes * FireLevel)
        {
            // Lit only once: with MaxLifes 100 and FireLevel 0.3, the first hit that leaves 30 or
            // less starts it, on FirePoint or, when that is unset, on the car itself.
            IsFire = true;
            fire = CarVisualEffectController.AddFire(new DefaultParameters(FirePoint == null ? transform : FirePoint));
        }
    }

    void IDamageReceiver.SetDamage(float dmg, bool ignoreArmor, GameObject source, IOwner owner)
    {
        SetDamage(dmg);
    }

    public void Repair(float health)
    {
        // A destroyed car cannot be repaired; only SetDefault restores it.
        if (!Lived)
        {
            return;
        }
        Life = Mathf.Min(MaxLifes, Life + health);
        // Healing to exactly the threshold (30 of 100 by default) leaves the fire burning.
        if (Life > MaxLifes * FireLevel)
        {
            StopFire();
        }
        RaiseChange();
    }

    public void SetDefault()
    {
        // Unlike Repair, this also works on a dead car, but it does not reactivate the object.
        Life = MaxLifes;
        StopFire();
        RaiseChange();
    }

    private void StopFire()
    {
        IsFire = false;
        if (fire != null)
        {
            Destroy(fire);
            fire = null;
        }
    }

    private void RaiseChange()
    {
        ValueInfo health = new ValueInfo { Value = Life, Max = MaxLifes };
        args.Reset();
        args.SetHealth(ref health);
        if (Change != null)
        {
            Change(this, args);
        }
        if (NewChange != null)
        {
            NewChange(this, args);
        }
    }

    private void Death()
    {
        StopFire();
        VisualEffectController.AddExplosion(new DefaultParameters(transform.position, transform.rotation));
        VehicleInfo vehicle = GetComponent<VehicleInfo>();
        // Kicking passengers and placing the wreck both need a VehicleInfo; without one, only the
        // explosion and the events happen.
        if (vehicle != null)
        {
            vehicle.DetailsVehicle.KickAllPassengers(false, true);
            GameObject wreck = VehiclesMiscStaticData.CreateInstanceCarByID(vehicle.ID.Type, vehicle.ID.ID, PrefabTypeVehicle.Wrecked);
            if (wreck != null)
            {
                wreck.transform.SetPositionAndRotation(transform.position, transform.rotation);
            }
        }
        if (OnDeath != null)
        {
            OnDeath(gameObject);
        }
        if (GlobalDeath != null)
        {
            GlobalDeath(this);
        }
        // Deactivation comes last so that death handlers still run against an active object.
        gameObject.SetActive(false);
    }
}
