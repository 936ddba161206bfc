using UnityEngine;

/// <summary>
/// InitStart runs once in Start; SetEnable and SetDisable follow the object's enabling after that.
/// </summary>
public abstract class FreeMonoBehaviourTemplate : MonoBehaviour
{
    bool started;

    void Start()
    {
        started = true;
        InitStart();
    }

    void OnEnable()
    {
        if (started)
            SetEnable();
    }

    void OnDisable()
    {
        if (started)
            SetDisable();
    }

    protected virtual void InitStart()
    {
    }

    protected virtual void SetEnable()
    {
    }

    protected virtual void SetDisable()
    {
    }
}
