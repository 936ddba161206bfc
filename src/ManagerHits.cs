using System;
using System.Collections.Generic;
using Effects;
using UnityEngine;

/// <summary>
/// Collects the hits that projectiles report and, on ManualUpdate, settles them nearest first:
/// objects of the shooter are skipped, a range-hit receiver decides whether the collider counts
/// and takes the impulse, anything without one stops the shot. Each settled hit raises CreateHit.
/// </summary>
public class ManagerHits : MonoBehaviour
{
    public static ManagerHits I;

    public static event Action<HitInfo> CreateHit;

    private readonly List<Projectile> projectiles = new List<Projectile>();
    private readonly List<CastHitsInfo> hits = new List<CastHitsInfo>();

    void Awake()
    {
        I = this;
    }

    public void AddHits(Projectile projectile, CastHitsInfo info)
    {
        projectiles.Add(projectile);
        hits.Add(info);
    }

    public void ManualUpdate()
    {
        for(int i = 0; i < projectiles.Count; i++)
        {
            SetHits(projectiles[i], hits[i]);
        }
        projectiles.Clear();
        hits.Clear();
    }

    private void SetHits(Projectile proj, CastHitsInfo info)
    {
        Array.Sort(info.Hits, 0, info.count, HitsUtility.CompareByDistance);
        var dir = proj.direction;
        for(int i = 0; i < info.count; i++)
        {
            var hit = info.Hits[i];
            if(hit.collider == null || (proj.Owner != null && proj.Owner.CheckIgnoreObject(hit.transform)))
            {
                continue;
            }
            float impulse = proj.Data.Impulse;
            var receiver = hit.transform.GetComponent<IReceiver>();
            var rangeReceiver = receiver == null ? null : receiver.RangeHitReceiver;
            if(rangeReceiver != null)
            {
                if(!rangeReceiver.SetRangeHitAbsorbLogicImpulse(ref hit, ref dir, ref impulse))
                {
                    continue;
                }
            }
            else
            {
                impulse = 0;
            }
            CreateHit?.Invoke(new HitInfo(proj.GO, ref hit, ref dir, impulse));
            proj.SetHit(impulse, hit.point);
            if(impulse <= 0)
            {
                return;
            }
        }
    }
}
