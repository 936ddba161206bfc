/*
 * A delivery waypoint. Awake fixes the goal point at this object's own position. Check activates
 * when a DeliverCargoData position lies within m_Radius of that point and the condition holds.
 */
using UnityEngine;

namespace PrilaVan
{
    public class DeliverCargoData : IData
    {
        private Vector3 m_Position;

        public DeliverCargoData(Vector3 position)
        {
            m_Position = position;
        }

        public Vector3 Position()
        {
            return m_Position;
        }

    }

    public class DeliverCargo : SimpleWaypoint
    {
        [SerializeField]
        private Transform m_Target;

        [SerializeField, Tooltip("Radius Waypoint")]
        private float m_Radius = 2.0f;

        private Transform m_Me;

        private Vector3 m_TargetPosition;

        private float m_SqrRadius = 2.0f;

        private void Awake()
        {
            m_Me = transform;

            m_TargetPosition = m_Me.position;

            // Squared once here so that Check can compare squared distances without taking a
            // square root.
            m_SqrRadius = m_Radius * m_Radius;

            InitConditions();
        }

        public override void Check(IData data)
        {
            if (FailedCondition())
            {
                Failed();
                return;
            }

            var c = data as DeliverCargoData;

            if (c == null)
            {
                return;
            }

            // Example: a radius of 2 gives 4. A position 1.5 away gives 2.25 and activates, while
            // one 2.5 away gives 6.25 and does not.
            if (Condition() && (c.Position() - m_TargetPosition).sqrMagnitude <= m_SqrRadius)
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
