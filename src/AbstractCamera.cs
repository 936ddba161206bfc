using System;
using UnityEngine;

/// <summary>
/// Абстрактный класс камеры для регистрации и отключения при включении другой камеры.
/// </summary>
public abstract class AbstractCamera : MonoBehaviour, ICameraManageable {
    /// <summary>
    /// true registers the camera and false unregisters it.
    /// </summary>
    public static event System.Action<ICameraManageable, bool> Registry;
    public abstract Camera Get { get; }

    /// <summary>
    /// Registration waits until Start, so listeners that subscribe in any Awake still receive it. A
    /// listener added later misses cameras that have already started.
    /// </summary>
    private void Start() {
        if (Registry != null) {
            Registry(this, true);
        }
    }

    private void OnDestroy() {
        if (Registry != null) {
            Registry(this, false);
        }
    }
    public abstract void TurnOff();
    public abstract void TurnOn();
}
