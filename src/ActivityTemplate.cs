/*
 * Gives subclasses an Awake hook through the overridable InitAwake, which does nothing by default.
 */
using UnityEngine;

public class ActivityTemplate : MonoBehaviour
{
    private void Awake()
    {
        InitAwake();
    }

    protected virtual void InitAwake()
    {
    }
}
