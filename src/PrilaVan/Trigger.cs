/*
 * A waypoint that activates on any Check call, whatever data it gets, once the condition holds.
 * Its target is its own transform.
 */
using UnityEngine;

namespace PrilaVan
{
    public class Trigger : SimpleWaypoint
    {
        private Transform m_Me;

        private void Awake()
        {
            m_Me = transform;

            InitConditions();
        }

        public override void Check(IData data)
        {
            if (FailedCondition())
            {
                Failed();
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
