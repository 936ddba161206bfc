/*
 * A get-out waypoint. Check activates on GetOutData when the condition holds, either for the one
 * configured vehicle or, when no vehicle is set, for any non-null car.
 */
using UnityEngine;

namespace PrilaVan
{
    public class GetOutData : IData
    {
        private VehicleInfo m_Car;

        public GetOutData(VehicleInfo car)
        {
            m_Car = car;
        }

        public VehicleInfo Car()
        {
            return m_Car;
        }
    }

    public class GetOut : SimpleWaypoint
    {
        [SerializeField]
        private VehicleInfo m_Target;

        private void Awake()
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

            var d = data as GetOutData;

            if (d == null)
            {
                return;
            }

            // Example: with m_Target unset, data carrying car X activates. With m_Target set to
            // car A, data carrying car B does not.
            if (Condition() && ((m_Target != null && d.Car() == m_Target) || (m_Target == null && d.Car() != null)))
            {
                Acivate();
            }
        }

        public override Transform Target()
        {
            if (m_Target != null)
            {
                return m_Target.transform;
            }
            return null;
        }

        /// <summary>
        /// Keeps the previous target when the given transform has no VehicleInfo.
        /// </summary>
        public override void SetCostilTarget(Transform target)
        {
            var car = target.GetComponent<VehicleInfo>();

            if (car != null)
            {
                SetTarget(car);
            }
        }

        public void SetTarget(VehicleInfo car)
        {
            m_Target = car;
        }
    }
}
