/*
 * A waypoint for chasing a transform. Check activates it once it receives ChaseTargetData and the
 * condition holds. The chased transform comes from the inspector or from SetCostilTarget, and
 * Target returns it.
 */
using UnityEngine;

namespace PrilaVan
{
    public class ChaseTargetData : IData
    {
        private Transform m_Target;

        public ChaseTargetData(Transform target)
        {
            m_Target = target;
        }

        public Transform Position()
        {
            return m_Target;
        }
    }

    public class ChaseTarget : SimpleWaypoint
    {
        [SerializeField]
        private Transform m_Target;

        private void Awake()
        {
            InitConditions();
        }

        public override void SetCostilTarget(Transform target)
        {
            m_Target = target;
        }

        public override void Check(IData data)
        {
            if (FailedCondition())
            {
                Failed();
                return;
            }

            // The failure test runs before this type test, so data of any type can lead to Failed,
            // but only ChaseTargetData can lead to activation.
            var c = data as ChaseTargetData;

            if (c == null)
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
            return m_Target;
        }
    }

}
