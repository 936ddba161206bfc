/*
 * Start stages a scripted scene: it plays a dialog, activates a character and sends its AI to a
 * target, stops traffic and distance-based walker spawning, takes the player out of their vehicle
 * and places them at a marker. End restores UI, camera mode, traffic, walkers and joystick, then
 * completes mission 1.
 */
using UnityEngine;

public class CutScene1_3 : MonoBehaviour
{
    [SerializeField]
    private CharacterInfo m_Z;
    [SerializeField]
    private Transform m_ZTarget;
    [SerializeField]
    private Transform m_PlayerPos;

    private void Start()
    {
        MissionsDialogs.PlayDialog(0, 10);
        m_Z.GO.SetActive(true);
        m_Z.AI.SetTarget(m_ZTarget);
        TSTrafficSpawner.I.ActiveAllCars(false, true);
        WalkerMetaController.I.IsSpawningOnDistance = false;
        PlayerController.I.VehicleControl.GetOutOfVehicleWithBlockOffer();
        Player.Info.TF.position = m_PlayerPos.position;
        Player.Info.TF.rotation = m_PlayerPos.rotation;
    }

    public void End()
    {
        UIGamePanel.I.gameObject.SetActive(true);
        FreeLookCam.I.SetMode(CameraState.HANDLE);
        // End undoes Start's changes to traffic and walker spawning.
        TSTrafficSpawner.I.ActiveAllCars(true, true);
        WalkerMetaController.I.IsSpawningOnDistance = true;
        MobileJoystick.I.Show();
        MiniKostilMissionController.I.COMPLETE_MISSION(1);
    }
}
