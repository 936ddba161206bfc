/*
 * A reach-a-point waypoint. Check activates when a DestinationData position is within m_Radius of
 * the goal and the condition holds. The goal is this object, or an assigned m_Target. In that case
 * the target's position is re-read on each Check and this object is moved onto it.
 */
using UnityEngine;

namespace PrilaVan
{
    public class DestinationData : IData
    {
        public Vector3 m_Position;

        public DestinationData()
        {
            m_Position = Vector3.zero;
        }

        public DestinationData(Vector3 position)
        {
            m_Position = position;
        }

        public DestinationData Set(Vector3 position)
        {
            m_Position = position;
            return this;
        }
    }

    public class Destination : SimpleWaypoint
    {
        [SerializeField]
        private Transform m_Target;

        [SerializeField, Tooltip("Radius Waypoint")]
        private float m_Radius = 2.0f;

        private float m_SqrRadius = 2.0f;

        private Transform m_Me;

        private Vector3 m_TargetPosition;

        private Transform m_TF;

        private bool dynamicTarget;

        private void Awake()
        {
            m_TF = transform;
            m_Me = m_Target == null ? m_TF : m_Target;
            dynamicTarget = m_Target != null;
            m_TargetPosition = m_Me.position;
            // A negative radius means no limit, since float.MaxValue lets any position pass. A
            // radius of 3 gives 9.
            m_SqrRadius = m_Radius < 0.0f ? float.MaxValue : m_Radius * m_Radius;
            InitConditions();
        }

        public override void Check(IData data)
        {
            if (FailedCondition())
            {
                Failed();
                return;
            }

            var d = data as DestinationData;

            if (d == null)
            {
                return;
            }

            // If the tracked target has been destroyed, fall back to this object and stop
            // tracking. The last copied position stays the goal.
            if (m_Me == null)
            {
                m_Me = m_TF;
                dynamicTarget = false;
            }

            if (dynamicTarget)
            {
                m_TargetPosition = m_Me.position;
                // Keeps this object's transform on the tracked target, so that both report the
                // same place.
                m_TF.position = m_TargetPosition;
            }

            if (Condition() && (d.m_Position - m_TargetPosition).sqrMagnitude <= m_SqrRadius)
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
