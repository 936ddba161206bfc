using System;
using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// The magnet of the player's crane, in its mission: the first box (tag Box) it touches that
    /// the mission takes hangs from it until Drop.
    /// </summary>
    public class MyCrane : MonoBehaviour
    {
        public event Action<Transform> OnPickedUp;

        private Transform m_Cargo;

        private void OnTriggerEnter(Collider other)
        {
            if (m_Cargo != null || !other.CompareTag("Box"))
                return;

            Rigidbody rb = other.GetComponentInParent<Rigidbody>();

            m_Cargo = rb.transform;
            rb.isKinematic = true;
            m_Cargo.SetParent(transform, true);

            IMission mission = GetComponentInParent<IMission>();
            SimpleWaypoint task = mission.GetCurrentTarget();
            if (OnPickedUp != null)
                OnPickedUp(m_Cargo);
            // A box that the mission does not take (its task stays) is let go again.
            if (mission.GetCurrentTarget() == task)
                Drop();
        }

        public void Drop()
        {
            if (m_Cargo == null)
                return;

            m_Cargo.SetParent(null, true);
            m_Cargo = null;
        }
    }
}
