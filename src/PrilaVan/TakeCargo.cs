/*
 * A pick-up waypoint. Check activates when it receives TakeCargoData and the condition holds.
 * Target reports the transform set in the inspector.
 */
using UnityEngine;

namespace PrilaVan
{
    public class TakeCargoData : IData
    {
        private Transform m_Target;

        public TakeCargoData(Transform target)
        {
            m_Target = target;
        }

        public Transform Target()
        {
            return m_Target;
        }
    }

    public class TakeCargo : SimpleWaypoint
    {
        [SerializeField]
        private Transform m_Target;

        void Awake()
        {
            InitConditions();
        }

        public override void Check(IData data)
        {
            if (FailedCondition())
            {
                Failed();
                return;
            }

            var d = data as TakeCargoData;

            if (d == null)
            {
                return;
            }

            // The transform carried in the data is not compared with m_Target here.
            if (Condition())
            {
                Acivate();
            }
        }

        public override Transform Target()
        {
            return m_Target;
        }
    }
}
