using System;
using Effects;
using UnityEngine;

/// <summary>
/// A shot in flight, driven by ManagerProjectile: its hits go out through RegistryHit, and the
/// hit manager answers with SetHit. On its own it is a bullet that checks along its path with a
/// ray and stops at the first hit that takes all its impulse.
/// </summary>
public class Projectile : MonoBehaviour, IEffectDealer
{
    [NonSerialized] public GameObject GO;
    [NonSerialized] public Transform TF;
    [NonSerialized] public Vector3 direction;
    [NonSerialized] public ProjectileData Data;
    [NonSerialized] public float lifeTime;

    /// <summary>
    /// No more hits are checked; EndMove stops the flight and Finish hands it back to the manager.
    /// </summary>
    [NonSerialized] public bool isEndCheckHit;
    [NonSerialized] public bool EndMove;
    [NonSerialized] public bool Finish;

    public Action<Projectile, CastHitsInfo> RegistryHit;

    private CastHitsInfo rayHits;

    public IOwner Owner { get; set; }

    protected void Awake()
    {
        GO = gameObject;
        TF = transform;
        Init();
    }

    protected virtual void Init()
    {
        rayHits = new CastHitsInfo(-1);
    }

    public virtual void Set(ref Vector3 pos, ref Vector3 dir, ref ProjectileData data)
    {
        TF.position = pos;
        TF.rotation = Quaternion.LookRotation(dir);
        direction = dir;
        Data = data;
        lifeTime = data.LifeTime;
        isEndCheckHit = false;
        EndMove = false;
        Finish = false;
    }

    public virtual void Move()
    {
        TF.position = TF.position + direction * Data.Speed * TimeManager.TimeDeltaTime;
    }

    public virtual MyEffect[] Effects
    {
        get { return new MyEffect[] { new WeaponDamageEffect((WeaponsKinds)Data.TypeWeapon, WeaponHitEffect.Bullet, Data.Damage).Set(GO, Owner) }; }
    }

    public virtual bool CheckHit()
    {
        rayHits.Raycast(TF.position, direction, Data.Instantly ? Data.MaxDistance : Data.Speed * TimeManager.TimeDeltaTime);
        var state = rayHits.count > 0;
        if(state)
        {
            rayHits.InstantlyBullet = Data.Instantly;
            RegistryHit?.Invoke(this, rayHits);
        }
        return state;
    }

    public virtual void SetHit(float impulse, Vector3 pos)
    {
        Data.Impulse = impulse < 0 ? 0 : impulse;
        if(impulse <= 0)
        {
            TF.position = pos;
            isEndCheckHit = true;
            EndMove = true;
            Finish = true;
        }
    }
}
