/*
 * Keeps one scene-wide camera mode and drives the FreeLookCam from it. Setting Mode turns off the
 * current camera, lets a setter method pick the camera and its state, turns that camera on and
 * then raises ChangeMode. Start enters third-person mode and subscribes to the player's vehicle
 * activity, so entering a car switches to car mode and leaving it returns to third person. Both
 * modes use the same MainCamera, each with a different CameraState.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public class CameraSwitcher : MonoBehaviour
{
    public static CameraSwitcher Instance;

    #region Switching mode

    public Action<CameraMode> ChangeMode;
    public FreeLookCam MainCamera;
    ICameraManageable currCamera;

    CameraMode _mode;
    public CameraMode Mode
    {
        get { return _mode; }
        set
        {
            // Setting the mode it already has does nothing, so neither TurnOff nor ChangeMode
            // fires.
            if (_mode == value) return;

            if (currCamera != null) currCamera.TurnOff();

            bool status = true;
            switch (value)
            {
                case CameraMode.THIRD_PERSON: SetThirdPersonCam(); break;
                case CameraMode.CAR_MODE: SetCarCam(); break;

                case CameraMode.NONE: break;
                // An unlisted value leaves _mode unchanged and raises no event.
                default: status = false; break;
            }

            if (status)
            {
                currCamera.TurnOn();
                _mode = value;

                if (ChangeMode != null) ChangeMode(_mode);
            }
        }
    }
    #endregion

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        MainCamera.cam.opaqueSortMode = OpaqueSortMode.NoDistanceSort;

        Mode = CameraMode.THIRD_PERSON;
        PlayerController.I.VehicleControl.ActivityVehicle += OnActivityCar;
    }

    void OnActivityCar(bool status)
    {
        Mode = status ? CameraMode.CAR_MODE : CameraMode.THIRD_PERSON;
    }

    #region Set camers
    void SetThirdPersonCam()
    {
        MainCamera.SetMode(CameraState.HANDLE);
        currCamera = MainCamera;
    }

    void SetCarCam()
    {
        MainCamera.SetMode(CameraState.AUTO_CAR);
        currCamera = MainCamera;
    }
    #endregion
}
