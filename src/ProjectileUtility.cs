/*
 * Builds a HitInfo from a projectile's object, direction and impulse, plus a raycast hit.
 */
using UnityEngine;

public class ProjectileUtility
{
    public static HitInfo GetProjectileHitInfo (Projectile Proj, ref RaycastHit hit)
    {
        return new HitInfo(Proj.GO, ref hit, ref Proj.direction, Proj.Data.Impulse);
    }
}
