/*
 * Tracks one qualifying object inside a trigger collider and tells subclasses when it enters and
 * leaves. Conditions decides which objects count; an enter is accepted only in the Exit state, and
 * an exit only in the Enter state. Setting State to Enter starts a per-frame watcher that forces
 * an exit if the tracked object is destroyed or deactivated; setting Exit or Busy stops it and
 * forgets the object. Disabling forces an exit and holds the component in Busy until it is
 * enabled.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class TriggerElement : MonoBehaviour
{
    #region Fields And Properties

    public bool IgnoreMessage
    {
        get { return !sendMessage; }
        // This only silences the subclass callbacks; state changes and tracking still happen.
        set { sendMessage = !value; }
    }
    protected Predicate<GameObject> Conditions;
    protected enum TriggerZoneState
    {
        Exit,Enter,Busy
    }
    protected TriggerZoneState state;
    private Coroutine cor;
    protected GameObject triggerObject;
    [SerializeField] private bool sendMessage = true;
    
    protected TriggerZoneState State
    {
        set
        {
            state = value;
            if(value == TriggerZoneState.Exit || value == TriggerZoneState.Busy)
            {
                if(cor != null) StopCoroutine(cor);
                cor = null;
                triggerObject = null;
            }else if(value == TriggerZoneState.Enter && cor == null)
            {
                cor = StartCoroutine(CheckTriggerObject());
            }
        }
    }
    #endregion

    #region Calculations

    private IEnumerator CheckTriggerObject()
    {
        while(true)
        {
            yield return null;
            // The null check also catches a destroyed object, because Unity's comparison treats it
            // as null.
            if(triggerObject == null || !triggerObject.activeSelf)
            {
                OnExit();
            }
        }
    }
    #endregion
    
    #region Events callback

    protected abstract void EnterToTrigger(GameObject sender);

    protected abstract void ExitFromTrigger();

    private void OnDisable()
    {
        // ExitFromTrigger fires here even if nothing had entered, because OnExit does not check
        // the state.
        OnExit();
        State = TriggerZoneState.Busy;
    }

    private void OnEnable()
    {
        State = TriggerZoneState.Exit;
    }

    protected void OnTriggerEnter(Collider other)
    {
        if(state != TriggerZoneState.Exit)
        {
            return;
        }

        OnEnter(other.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        if(state != TriggerZoneState.Enter)
        {
            return;
        }

        if(Conditions == null)
        {
           return;
        }
     
        // Conditions is tested on the leaving collider rather than compared with triggerObject, so
        // any qualifying object that leaves ends the stay.
        if(Conditions(other.gameObject))
        {
            OnExit(); 
        }
    }

    private void OnExit()
    {
        State = TriggerZoneState.Exit;
        if(sendMessage)
        {
            ExitFromTrigger();
        }
    }

    private void OnEnter(GameObject go)
    {
        if(Conditions == null)
        {
            return;
        }

        if(Conditions(go))
        {
            triggerObject = go;
            State = TriggerZoneState.Enter;
            if(sendMessage)
            {
                EnterToTrigger(go);
            }
            return;
        }
        
        // Objects that fail Conditions leave the state unchanged and only reach
        // WrongEnterFromTrigger.
        if(sendMessage)
        {
            WrongEnterFromTrigger(go);
        }
    }

    protected virtual void WrongEnterFromTrigger(GameObject sender){}
    #endregion
}
