/*
 * Instantiates effect prefabs, looked up by name in VehiclesMiscStaticData, at a given position,
 * rotation and parent. AddExplosion uses AddGO for the blast. It can then damage the receivers
 * inside ExplosionRadius and scatter sparks from the same point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates visual effects from the named prefabs of VehiclesMiscStaticData. An explosion can also
/// hurt every damage receiver within its radius once and throw sparks around.
/// </summary>
public class VisualEffectController
{
    public const string explosion = "Explosion";
    public const string sparks = "Sparks";

    public const float ExplosionRadius = 5f;
    public const float ExplosionDamage = 200f;

    public static GameObject AddGO(DefaultParameters dp)
    {
        var prefab = VehiclesMiscStaticData.Get(dp.namePrefab);
        // An unknown name gives null. AddExplosion still applies damage and sparks in that case,
        // with null as the damage source.
        if(prefab == null)
        {
            return null;
        }
        return Object.Instantiate(prefab, dp.Position, dp.Rotation, dp.Parent);
    }

    public static GameObject AddExplosion(DefaultParameters dp, bool useDamage = false, bool useSparks = false, int countSparks = 0)
    {
        dp.namePrefab = explosion;
        var go = AddGO(dp);
        if(useDamage)
        {
            // Several colliders can lead to one receiver through GetComponentInParent, so the set
            // gives each receiver ExplosionDamage only once. Receivers with CanDamage false are
            // skipped.
            var done = new HashSet<IDamageReceiver>();
            var colliders = Physics.OverlapSphere(dp.Position, ExplosionRadius);
            for(int i = 0; i < colliders.Length; i++)
            {
                var receiver = colliders[i].GetComponentInParent<IDamageReceiver>();
                if(receiver != null && receiver.CanDamage && done.Add(receiver))
                {
                    receiver.SetDamage(ExplosionDamage, false, go, null);
                }
            }
        }
        if(useSparks)
        {
            var sparksDP = new DefaultParameters(dp.Position, dp.Rotation) { namePrefab = sparks };
            for(int i = 0; i < countSparks; i++)
            {
                // A pitch from -90 to 0 tilts each spark between level and straight up, and the
                // heading is random.
                sparksDP.Rotation = Quaternion.Euler(Random.Range(-90f, 0f), Random.Range(0f, 360f), 0f);
                AddGO(sparksDP);
            }
        }
        return go;
    }
}
