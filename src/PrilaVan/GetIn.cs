/*
 * A get-in waypoint. Check activates when the car in the GetInData is the same VehicleInfo as
 * m_Target and the condition holds. The target comes from the inspector or from SetTarget, which
 * PrefabSpawnerForGetin and GetInWithSpawner call.
 */
using UnityEngine;

namespace PrilaVan
{
    public class GetInData : IData
    {
        private VehicleInfo m_Car;

        public GetInData(VehicleInfo car)
        {
            m_Car = car;
        }

        public VehicleInfo Car()
        {
            return m_Car;
        }
    }

    public class GetIn : SimpleWaypoint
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

            var d = data as GetInData;

            if (d == null)
            {
                return;
            }

            // With no target set, data carrying a null car also compares as equal.
            if (Condition() && d.Car() == m_Target)
            {
                Acivate();
            }
        }

        public override Transform Target()
        {
            return m_Target == null ? null : m_Target.transform;
        }

        public void SetTarget(VehicleInfo car)
        {
            m_Target = car;
        }
    }
}
