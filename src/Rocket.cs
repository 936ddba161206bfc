/*
 * Moves a projectile in a straight line and detects hits with a vertical capsule cast. Move
 * advances the position by direction times speed times frame time. CheckHit sweeps a capsule along
 * the same direction for one frame's travel, or for MaxDistance when the data is instant, and
 * reports hits through RegistryHit. SetHit stores the remaining impulse; once that is zero, it
 * spawns an explosion and marks the rocket finished.
 */
using System;
using Effects;
using UI;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public sealed class Rocket : Projectile
{
    #region Fields And Properties
    
    private const float speedScale = 8f;
    private TrailRenderer trail;
    private bool useTrail;
    private CastHitsInfo hitsInfo;
    
    [SerializeField]
    private float radiusHit = 0.3f;
    [SerializeField]
    private float heightHit = 0.3f;
    #endregion

    #region Private Methods

    private void UpdateView()
    {
        
    }

    private void ResetView()
    {
        
    }

    #endregion

    protected override void Init()
    {
        hitsInfo = new CastHitsInfo(-1);
        trail = GetComponentInChildren<TrailRenderer>(true);
    }
    public override void Move()
    {
        UpdateView();
        var newPos = TF.position + direction * Data.Speed * TimeManager.TimeDeltaTime;
        InnerMove(ref newPos);
    }
    private void InnerMove(ref Vector3 newPos)
    {
        TF.position = newPos;
    }

    /// <summary>
    /// Sorts hits nearest first when used as a Comparison.
    /// </summary>
    public static int CompareHitsByDistance(RaycastHit x, RaycastHit y) { return x.distance.CompareTo(y.distance); }

    public override MyEffect[] Effects
    {
        // Each read builds a new one-element array holding a fresh damage effect made from Data's
        // weapon type and damage.
        get { return new MyEffect[]{ new WeaponDamageEffect((WeaponsKinds)Data.TypeWeapon, WeaponHitEffect.Bullet, Data.Damage).Set(gameObject, Owner) }; }
    }
    public override bool CheckHit()
    {
        // The capsule's end spheres sit heightHit above and below the position; with 0.3 for both
        // values it spans 1.2 units vertically.
        var from = TF.position;
        var to = from;
        from.y += heightHit;
        to.y -= heightHit;
        hitsInfo.CapsuleCast(from, to, radiusHit, direction, 
            Data.Instantly ? Data.MaxDistance : Data.Speed * TimeManager.TimeDeltaTime);

        var state = hitsInfo.count > 0;
        if(state)
        {     
            hitsInfo.InstantlyBullet = Data.Instantly;
            RegistryHit?.Invoke(this, hitsInfo);
        }
        return state;
    }
    
    public override void Set(ref Vector3 pos, ref Vector3 dir, ref ProjectileData data)
    {
        base.Set(ref pos, ref dir, ref data);
        if(trail != null)
        {       
            trail.gameObject.SetActive(true);
            // Clearing drops trail points from before Set, so no streak is drawn from the old
            // position to the new one.
            trail.Clear();
        }
        lifeTime = data.LifeTime;
        ResetView();
    }
    public override void SetHit(float impulse, Vector3 pos)
    {
        // A negative impulse is stored as zero, and any impulse at or below zero ends the rocket.
        Data.Impulse = impulse < 0 ? 0 : impulse;
        
        if(impulse <= 0)
        {
            VisualEffectController.AddExplosion(new DefaultParameters(pos, TransEx.RotZero), true, true, MasterScript.rand.Next(4, 10));
            isEndCheckHit = true;
            EndMove = true;
            Finish = true;
        }
    }
}
