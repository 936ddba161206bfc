/*
 * Listens to AbstractCamera.Registry and routes each notification by its flag: true goes to
 * Register, false to UnRegister. Both return at once for a null camera.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Менеджер управления камерами.
/// </summary>
public class CamerasManager : MonoBehaviour
{
    List<ICameraManageable> cameras = new List<ICameraManageable>(5);

    void Awake()
    {
        // Subscribed in Awake, so notifications raised before this component wakes are missed.
        AbstractCamera.Registry += OnRegisry;
    }

    void OnRegisry(ICameraManageable iCamera, bool state)
    {
        if(state) {
            Register(iCamera);
        } else {
            UnRegister(iCamera);
        }
    }

    public void Register(ICameraManageable iCamera)
    {
        if(iCamera == null) {
            return;
        }
    }

    public void UnRegister(ICameraManageable iCamera)
    {
        if(iCamera == null) {
            return;
        }
    }
}
