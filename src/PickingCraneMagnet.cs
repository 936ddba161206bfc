/*
 * Passes magnet events to the parent crane: a Box-tagged trigger hands that box's rigidbody to the
 * crane, and a broken joint makes the crane drop it.
 */
using UnityEngine;

public class PickingCraneMagnet : MonoBehaviour
{
    [SerializeField]
    private PickingCrane crane;

    void Start()
    {
        if (crane == null)
            crane = transform.GetComponentInParent<PickingCrane>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (!col.CompareTag("Box"))
            return;
        
        crane.MagnetInteraction(col.GetComponentInParent<Rigidbody>());
    }

    void OnJointBreak(float breakForce)
    {
        crane.Drop();
    }
}
