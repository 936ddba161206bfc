using System;
using UnityEngine;

/// <summary>
/// A UI panel that is shown and hidden through Active. OnActive reports the panel's ID and state.
/// </summary>
public abstract class IPanelElementUI : MonoBehaviour
{
    public event Action<int, bool> OnActive;

    public int ID { get; set; }

    public virtual void Active(bool state)
    {
        gameObject.SetActive(state);
        if (OnActive != null)
            OnActive(ID, state);
    }
}
