/*
 * A kill waypoint. Check ignores its data and activates once the target's ILife reports Lived as
 * false and the condition holds.
 */
using UnityEngine;

namespace PrilaVan
{
    public class Kill : SimpleWaypoint
    {
        [SerializeField]
        private Transform m_Target;

        /// <summary>
        /// Protected so that KillWithSpawner can fill it.
        /// </summary>
        protected ILife m_Lifer;

        private void Awake()
        {
            m_Lifer = m_Target.GetComponent<ILife>();

            InitConditions();
        }

        public override void SetCostilTarget(Transform target)
        {
            // The transform and its life component are replaced together, so Check reads the new
            // target.
            m_Target = target;
            m_Lifer = target.GetComponent<ILife>();
        }

        public override void Check(IData data)
        {
            if (FailedCondition())
            {
                Failed();
                return;
            }

            if (Condition() && m_Lifer.Lived == false)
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
