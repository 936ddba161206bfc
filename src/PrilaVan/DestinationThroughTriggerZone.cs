/*
 * A waypoint driven by a TriggerZone. While enabled, it listens to the zone's Enter event and runs
 * Check, which activates once the condition holds. Target reports either the zone's transform or
 * this object's own, depending on IsTargetTriggerZone.
 */
using UnityEngine;

namespace PrilaVan
{
    class DestinationTriggerZoneData : IData
    {
        public GameObject m_Target;

        public DestinationTriggerZoneData()
        {

        }

        public DestinationTriggerZoneData(GameObject target)
        {
            m_Target = target;
        }

        public DestinationTriggerZoneData Set(GameObject target)
        {
            m_Target = target;
            return this;
        }
    }

    public class DestinationTriggerZone : SimpleWaypoint
    {
        [SerializeField]
        private TriggerZone m_Zone;

        [SerializeField]
        private bool IsTargetTriggerZone = true;

        private DestinationTriggerZoneData m_Data;

        private Transform m_Me;

        private void Awake()
        {
            if (m_Zone == null)
            {
                // The search includes inactive children, so the zone may start disabled.
                m_Zone = GetComponentInChildren<TriggerZone>(true);
            }

            if (IsTargetTriggerZone)
            {
                m_Me = m_Zone.transform;
            }
            else
            {
                m_Me = transform;
            }

            m_Data = new DestinationTriggerZoneData();

            InitConditions();
        }

        /// <summary>
        /// Awake runs before OnEnable, so m_Zone is already resolved when subscribing. OnDisable
        /// removes the handler, so a disabled waypoint ignores zone entries.
        /// </summary>
        void OnEnable()
        {
            m_Zone.Enter += M_Zone_Enter;
        }

        void OnDisable()
        {
            m_Zone.Enter -= M_Zone_Enter;
        }

        private void M_Zone_Enter()
        {
            // The one shared data object always passes the type test in Check. Entering the zone
            // therefore activates whenever the condition holds.
            Check(m_Data);
        }

        public override void Check(IData data)
        {
            if (FailedCondition())
            {
                Failed();
                return;
            }

            var d = data as DestinationTriggerZoneData;

            if (d == null)
            {
                return;
            }

            if (Condition())
            {
                Acivate();
            }
        }

        public override Transform Target()
        {
            return m_Me;
        }
    }
}
