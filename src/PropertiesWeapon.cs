/*
 * Drives one fire arm through firing and reloading with a single countdown timer. The timer holds
 * the shot cooldown after Fire and the reload time after Reload; reloading tells which one is
 * running. IsReady, IsAttack and IsReload report that state as 0 or 1. Update counts the timer
 * down, refills the cage when a reload ends and lets the spread shrink back toward its minimum.
 * Until Initialize is called, Fire, Reload and Update do nothing.
 */
using UnityEngine;

/// <summary>
/// A fire arm in the world. Initialize hands it its owner and weapon data and links it to the
/// owner's anchor for the weapon's slot. Fire spends a round and launches the weapon's
/// projectiles, spread by the current dispersion; an empty cage starts a reload instead.
/// </summary>
public class PropertiesWeapon : MonoBehaviour, IRangeWeapon
{
    private ViewFireArm view;
    private IOwner owner;
    private GlobalWeapon weapon;

    private float timer;
    private bool reloading;
    private float dispersion;

    public IViewFireArm ViewControl
    {
        get { return view; }
    }

    public IViewFireArm GetView
    {
        get { return view; }
    }

    public IAmmo Ammo
    {
        get { return weapon; }
    }

    public IRangeWeaponInfo Info
    {
        get { return weapon.Info; }
    }

    public int IsReady
    {
        get { return !reloading && timer <= 0 ? 1 : 0; }
    }

    public int IsAttack
    {
        get { return !reloading && timer > 0 ? 1 : 0; }
    }

    public int IsReload
    {
        get { return reloading ? 1 : 0; }
    }

    public int CanReload
    {
        get { return !reloading && !weapon.IsFullCage && (weapon.Ammo.CountAmmo > 0 || weapon.Ammo.UnlimitAmmo) ? 1 : 0; }
    }

    void Awake()
    {
        // Includes inactive children, so a hidden view is still found.
        view = GetComponentInChildren<ViewFireArm>(true);
    }

    public void Initialize(IOwner owner, GlobalWeapon wInfo)
    {
        this.owner = owner;
        weapon = wInfo;
        // Each Initialize restarts the spread at its minimum and clears any cooldown or reload.
        dispersion = wInfo.Info.MinDispersion;
        timer = 0;
        reloading = false;
        // No anchor, or none for this slot type, leaves the view where it is.
        var anchor = owner.Anchor == null ? null : owner.Anchor.GetAnchor(wInfo.Info.SlotType);
        if(anchor != null)
        {
            view.LinkToAnchor(anchor);
        }
    }

    public bool Attack()
    {
        return Fire();
    }

    public bool Fire()
    {
        if(weapon == null || IsReady == 0)
        {
            return false;
        }
        // An empty cage clicks and tries a reload, which fails when there is no reserve ammo and
        // ammo is not unlimited.
        if(weapon.IsEmptyCage)
        {
            view.PlayEmptyShot();
            Reload();
            return false;
        }
        // One round pays for the whole volley of CountProjectiles projectiles.
        weapon.AddCageAmmo(-1);
        var info = weapon.Info;
        // Every type but the rocket is instant; lifetime is range over speed, so 100 range at
        // speed 50 lives 2 s, and zero speed gives zero.
        var data = new ProjectileData
        {
            Speed = info.Speed,
            Damage = info.Damage,
            Impulse = info.Impulse,
            TypeWeapon = info.ID,
            Instantly = info.TypeProjectile != ProjectileType.Rocket,
            MaxDistance = info.MaxDistance,
            LifeTime = info.Speed > 0 ? info.MaxDistance / info.Speed : 0
        };
        Vector3 pos;
        Quaternion rot;
        view.GetAimPoint(out pos, out rot);
        for(int i = 0; i < info.CountProjectiles; i++)
        {
            // Random x and y offsets in [-dispersion, dispersion] against a forward of 1, in the
            // aim rotation's frame; a dispersion of 0.1 tilts up to about 5.7 degrees per axis.
            var dir = rot * new Vector3(Random.Range(-dispersion, dispersion), Random.Range(-dispersion, dispersion), 1f);
            ManagerProjectile.I.Launch(info.TypeProjectile, owner, pos, dir.normalized, data);
        }
        // Spread grows per shot up to the cap: with min 0.02, step 0.03 and max 0.1, three quick
        // shots leave it at 0.05, 0.08, then 0.1.
        dispersion = Mathf.Min(dispersion + info.StepDispersion, info.MaxDispersion);
        timer = info.FireTime;
        view.PlayShot();
        return true;
    }

    public bool Reload()
    {
        if(weapon == null || CanReload == 0)
        {
            return false;
        }
        reloading = true;
        // The cage is refilled only when this time runs out in Update.
        timer = weapon.Info.ReloadTime;
        view.PlayReload();
        return true;
    }

    /// <summary>
    /// Skips the wait and refills at once, cancelling any cooldown.
    /// </summary>
    public void InstantlyReload()
    {
        reloading = false;
        timer = 0;
        weapon.ReloadCage();
    }

    void Update()
    {
        if(weapon == null)
        {
            return;
        }
        float dt = TimeManager.TimeDeltaTime;
        // Spread shrinks by RecoveryDispersion per second, never below the minimum.
        dispersion = Mathf.Max(dispersion - weapon.Info.RecoveryDispersion * dt, weapon.Info.MinDispersion);
        if(timer > 0)
        {
            timer -= dt;
            // Any overshoot below zero is not carried into the next shot.
            if(timer <= 0)
            {
                if(reloading)
                {
                    reloading = false;
                    weapon.ReloadCage();
                }
                // Called when either a cooldown or a reload ends.
                view.PlayBetweenShots();
            }
        }
    }
}
