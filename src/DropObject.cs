using UnityEngine;

/// <summary>
/// A pickup lying in the city: whoever meets ConditionsTakeDropObject and enters its trigger takes
/// it.
/// </summary>
public abstract class DropObject : MonoBehaviour
{
    public int Count;

    protected abstract bool ConditionsTakeDropObject(GameObject sender);

    protected abstract void EnterToTrigger(GameObject sender);

    protected abstract void ExitFromTrigger();

    /// <summary>
    /// Removes the pickup at once.
    /// </summary>
    protected void InstantBurn()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (ConditionsTakeDropObject(other.gameObject))
            EnterToTrigger(other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        if (ConditionsTakeDropObject(other.gameObject))
            ExitFromTrigger();
    }
}
