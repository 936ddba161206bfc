/*
 * Turns Unity's lifecycle callbacks into UnityEvents set in the Inspector. Each callback invokes
 * its matching event when that field is non-null. Unity calls OnEnable after Awake and before
 * Start, so OnEnableEvent fires before StartEvent on first activation.
 */
using UnityEngine;
using UnityEngine.Events;

public class AwakeStartEnableDisableDestroyEvents : MonoBehaviour
{
    public UnityEvent AwakeEvent;
    public UnityEvent StartEvent;
    public UnityEvent OnEnableEvent;
    public UnityEvent OnDisableEvent;
    public UnityEvent OnDestroyEvent;

	void Awake ()
	{
        if (AwakeEvent != null)
            AwakeEvent.Invoke();
	}
	
    void Start()
    {
        if (StartEvent != null)
            StartEvent.Invoke();
    }

    void OnEnable()
    {
        if (OnEnableEvent != null)
            OnEnableEvent.Invoke();
    }

    void OnDisable()
    {
        if (OnDisableEvent != null)
            OnDisableEvent.Invoke();
    }

    void OnDestroy()
    {
        if (OnDestroyEvent != null)
            OnDestroyEvent.Invoke();
    }
}
