/*
 * An IMyManager whose Priority and IsUsed come from the serialized PriorityInfo. Each ManualUpdate
 * runs in a fixed order: projectiles.PreUpdate, then hits.ManualUpdate, then
 * projectiles.ManualUpdate, so the hit step falls between the two projectile steps.
 */
using UnityEngine;

    public class ManagerBindHitsAndProjectiles : MonoBehaviour, IMyManager
    {
        [SerializeField] PriorityInfo Info;

        [SerializeField] ManagerHits hits;
        [SerializeField] ManagerProjectile projectiles;

        public int Priority
        {
            get
            {
                return Info.Priority;
            }
        }
        
        public bool IsUsed
        {
            get
            {
                return Info.Use;
            }
        }

        
        public void ManualUpdate()
        {
            projectiles.PreUpdate();
            hits.ManualUpdate();
            projectiles.ManualUpdate();
        }
    }
