/*
 * A GetIn waypoint whose vehicle comes from a spawner, and which can optionally follow that
 * vehicle each frame.
 */
using UnityEngine;

namespace PrilaVan
{
    public class GetInWithSpawner : GetIn
    {
        [SerializeField]
        private IObjectForWaypoint m_Spawner;

        [SerializeField]
        private bool m_DynamicTarget;

        /// <summary>
        /// Left empty so that GetIn's Awake does not run. Setup waits for Start, when the spawner's
        /// object can be read.
        /// </summary>
        private void Awake()
        {
            
        }

        private void Start()
        {
            InitConditions();
            SetTarget(m_Spawner.Get().GetComponent<VehicleInfo>());

            // Update only runs when the target is dynamic, and it moves this object onto the car.
            enabled = m_DynamicTarget;
        }

        private void Update()
        {
            if (m_DynamicTarget)
            {
                var t = Target();

                if (t != null)
                {
                    transform.position = t.position;
                }
            }
        }

    }
}
