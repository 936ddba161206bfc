using System;
using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// The magnet of the player's crane: the first rigidbody it touches hangs from it until Drop.
    /// </summary>
    public class MyCrane : MonoBehaviour
    {
        public event Action<Transform> OnPickedUp;

        private Transform m_Cargo;

        private void OnTriggerEnter(Collider other)
        {
            Rigidbody rb = other.GetComponent<Rigidbody>();
            if (m_Cargo != null || rb == null)
                return;

            m_Cargo = rb.transform;
            rb.isKinematic = true;
            m_Cargo.SetParent(transform, true);

            if (OnPickedUp != null)
                OnPickedUp(m_Cargo);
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
