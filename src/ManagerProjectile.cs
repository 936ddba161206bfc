/*
 * Runs every projectile in flight and recycles them by type. Launch reuses a pooled projectile or
 * creates one, wires its owner and hit registry, and records it with its type in two parallel
 * lists. PreUpdate runs hit checks, and ManualUpdate moves, ages and retires projectiles; both are
 * driven by outside calls rather than by Unity's Update.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Launches, moves and pools the projectiles. Bullets and pellets are plain projectiles; a rocket
/// comes from the "Projectiles/Rocket" prefab. Finished or expired ones are put back in the pool.
/// </summary>
public class ManagerProjectile : MonoBehaviour
{
    public static ManagerProjectile I;

    private const string rocketPath = "Projectiles/Rocket";

    private readonly List<Projectile> active = new List<Projectile>();
    /// <summary>
    /// Kept at the same index as active, so a retired projectile goes back to the pool of the type
    /// it was launched as.
    /// </summary>
    private readonly List<ProjectileType> activeTypes = new List<ProjectileType>();
    /// <summary>
    /// One stack per ProjectileType value, indexed by its integer value, so only type values 0 to 2
    /// have a pool.
    /// </summary>
    private readonly Stack<Projectile>[] pools = { new Stack<Projectile>(), new Stack<Projectile>(), new Stack<Projectile>() };

    void Awake()
    {
        I = this;
    }

    public void Launch(ProjectileType type, IOwner owner, Vector3 pos, Vector3 dir, ProjectileData data)
    {
        var pool = pools[(int)type];
        var proj = pool.Count > 0 ? pool.Pop() : Create(type);
        proj.GO.SetActive(true);
        proj.Owner = owner;
        // Reattached on every launch because ManualUpdate clears it when the projectile retires.
        proj.RegistryHit = ManagerHits.I.AddHits;
        proj.Set(ref pos, ref dir, ref data);
        active.Add(proj);
        activeTypes.Add(type);
    }

    private Projectile Create(ProjectileType type)
    {
        // Only a rocket loads a prefab; other types are bare objects named after the type.
        var prefab = type == ProjectileType.Rocket ? Resources.Load(rocketPath) as GameObject : null;
        var go = prefab != null ? Instantiate(prefab) : new GameObject(type.ToString());
        // Parented under the manager while keeping its world position.
        go.transform.SetParent(transform, true);
        var proj = go.GetComponent<Projectile>();
        if(proj == null)
        {
            proj = type == ProjectileType.Rocket ? go.AddComponent<Rocket>() : go.AddComponent<Projectile>();
        }
        return proj;
    }

    /// <summary>
    /// Checks hits along this frame's path; an instant projectile checks once.
    /// </summary>
    public void PreUpdate()
    {
        for(int i = 0; i < active.Count; i++)
        {
            var proj = active[i];
            if(!proj.isEndCheckHit)
            {
                proj.CheckHit();
                // An instant projectile makes one check; a moving one keeps checking on each call
                // while the flag stays false.
                proj.isEndCheckHit = proj.isEndCheckHit || proj.Data.Instantly;
            }
        }
    }

    public void ManualUpdate()
    {
        float dt = TimeManager.TimeDeltaTime;
        // Walks backwards so removal does not skip the next entry.
        for(int i = active.Count - 1; i >= 0; i--)
        {
            var proj = active[i];
            if(!proj.EndMove && !proj.Data.Instantly)
            {
                proj.Move();
            }
            proj.lifeTime -= dt;
            // Instant projectiles never move and retire in the same ManualUpdate after their
            // check; others retire on finish or when lifeTime runs out.
            if(proj.Finish || proj.Data.Instantly || proj.lifeTime <= 0)
            {
                proj.RegistryHit = null;
                proj.GO.SetActive(false);
                pools[(int)activeTypes[i]].Push(proj);
                active.RemoveAt(i);
                activeTypes.RemoveAt(i);
            }
        }
    }
}
