/*
 * Fixes the Zed to the StormRider object as a passive rider. Start disables its capsule collider,
 * NavMeshAgent and AI control, and makes its rigidbody kinematic and its Healther immortal, each
 * only if that component exists. It then parents the Zed to the rider. One frame later WaitFrame
 * freezes the rigidbody's position and rotation and moves the Zed to the rider's origin.
 */
using UnityEngine;
using System.Collections;

namespace PrilaVan
{
    public class ZedOptionsForMission1 : MonoBehaviour
    {
        [SerializeField]
        private IObjectForWaypoint m_Zed;
        [SerializeField]
        private IObjectForWaypoint m_StormRider;

        Rigidbody rb;

        private IEnumerator WaitFrame()
        {

            yield return null;
            rb.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
            m_Zed.Get().transform.localPosition = Vector3.zero;
        }

        void Start()
        {
            GameObject Zed = m_Zed.Get();
            CapsuleCollider col = Zed.GetComponent<CapsuleCollider>();
            if (col != null)
            {
                col.enabled = false;
            }
            else
            {

            }
            rb = Zed.GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.isKinematic = true;
            }
            else
            {

            }
            Healther healther = Zed.GetComponent<Healther>();
            if (healther != null)
            {
                healther.Immortal = true;
            }
            else
            {

            }
            UnityEngine.AI.NavMeshAgent agent = Zed.GetComponent<UnityEngine.AI.NavMeshAgent>();
            if (agent != null)
            {
                agent.enabled = false;
            }
            ImprovedAICharacterControl charcon = Zed.GetComponent<ImprovedAICharacterControl>();
            if (charcon != null)
            {
                charcon.enabled = false;
            }
            // Passing true keeps the world pose, so the Zed only snaps onto the rider when
            // WaitFrame zeros its local position.
            Zed.transform.SetParent(m_StormRider.Get().transform, true);
            StartCoroutine(WaitFrame());
        }
    }
}
