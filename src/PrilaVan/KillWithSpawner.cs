/*
 * A kill waypoint whose target is the spawner's object, read in Start. The empty Awake keeps
 * Kill's Awake from looking the target up first.
 */
using UnityEngine;

namespace PrilaVan
{
    public class KillWithSpawner : Kill
    {
        [SerializeField]
        private IObjectForWaypoint m_Spawner;

        private void Awake()
        {
            
        }

        private void Start()
        {
            m_Lifer = m_Spawner.Get().GetComponent<ILife>();

            SetCostilTarget(m_Spawner.Get().transform);

            InitConditions();
        }
    }
}
