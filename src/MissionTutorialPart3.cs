/*
 * Runs a scripted crane sequence as a task of MissionTutorialMain. TaskStart takes the crane,
 * container and doors from the manager's shared data and starts the cutscene. A fade to black
 * swaps the player car for the crane camera. A coroutine then drives the crane every frame until
 * it has swung past 180 with the magnet lowered. A second fade then restores player, camera and UI
 * and reports the task complete. TaskRelease reactivates the crane in the environment and destroys
 * this object.
 */
using UnityEngine;
using System.Collections;
using PrilaVan;

public class MissionTutorialPart3 : MonoBehaviour, ITask<MissionTutorialMain>
{
    public Transform CraneCam;
    private PickingCrane Crane;

    public Transform CameraPosCrane;
    public Transform PlayerPosCrane;
    private GameObject Container;
    private Transform[] ContainerDoors;


    private FreeLookCam motionCam;
    private MobileJoystick motionJoy;
    private MissionTutorialMain manager;
    private float craneAngle, craneHeight;
    /// <summary>
    /// Set by the crane's OnPickedUp event; it switches RotateCrane from swinging toward the
    /// container to lifting and carrying it.
    /// </summary>
    private bool containerOnCrane;
    /// <summary>
    /// Keeps EndCraneMove to a single call while the coroutine keeps running.
    /// </summary>
    private bool missionEnd;
    int stateTask;
    [SerializeField]
    GameObject prefabVehAfterMission;
    [SerializeField]
    Transform positionVehAfterMission;

    public static event System.Action CraneCutSceneStarted;

    public void TaskStart(MissionTutorialMain task)
    {
        motionCam = FreeLookCam.I;
        manager = task;
        motionJoy = MobileJoystick.I;
        Crane = manager.Global.Crane.GetComponent<PickingCrane>();
        Container = manager.Global.Container;

        Container.tag = "Box";
        ContainerDoors = manager.Global.ContainerDoors;
        Cutscene3();
    }

    public void TaskBreak()
    {

    }

    public int GetState()
    {
        return stateTask;
    }

    void Cutscene3()
    {
        if (CraneCutSceneStarted != null)
            CraneCutSceneStarted();
        UIGamePanel.I.gameObject.SetActive(false);
        manager.Global.PlayerCar.RB.isKinematic = true;
        // The swap happens under full black: DeinitPlayerPt2 runs when the 1 s fade-in ends, and
        // the 1 s fade-out then starts CraneMove.
        BlackScreen.Instance.Show(1f, () =>
        {
            DeinitPlayerPt2();
            BlackScreen.Instance.Hide(1f, CraneMove);
        });
    }

    void DeinitPlayerPt2()
    {
        manager.Global.PlayerCar.GO.SetActive(false);
        Crane.gameObject.SetActive(true);
        PlayerController.I.VehicleControl.GetOutOfVehicle();
        Player.Info.TF.position = PlayerPosCrane.position;
        Player.Info.TF.rotation = PlayerPosCrane.rotation;
        Player.Info.GO.SetActive(false);
        CraneCam.position = CameraPosCrane.position;
        CraneCam.rotation = CameraPosCrane.rotation;
        motionJoy.Hide();
        motionCam.SetMode(CameraState.HANDLE);
        motionCam.TurnOff();
        CraneCam.gameObject.SetActive(true);
        
        foreach(Transform door in ContainerDoors)
        {
            door.localRotation = TransEx.RotZero;
        }
    }

    void CraneMove()
    {
        // Subscribed before the coroutine starts so no pickup is missed.
        Crane.OnPickedUp += GrabbedContainer;
        // Started by name so StopCoroutine("RotateCrane") inside it can stop it.
        StartCoroutine("RotateCrane");
    }

     private IEnumerator RotateCrane()
    {
        Container.GetComponent<Rigidbody>().isKinematic = false;
        
        YieldInstruction yi = new WaitForEndOfFrame();

        while (true)
        {
            craneAngle = Crane.GetArrowDeviation();
            // Below 180 the crane calls Move(-1, 0) until the container is picked up. While
            // carrying with MagnetHeight under -3 it calls Move(2, 0.2f), otherwise Move(0, 0.2f).
            // From 180 on it keeps calling Move(-1, 0) while MagnetHeight is at least -17.
            if (craneAngle < 180)
            {
                if (!containerOnCrane)
                {
                    Crane.Move(-1, 0);
                }
                else if (Crane.MagnetHeight < -3)
                    Crane.Move(2, 0.2f);
                else
                    Crane.Move(0, 0.2f);
            }
            else if (craneAngle >= 180 && Crane.MagnetHeight >= -17)
            {
                Crane.Move(-1, 0);
            }

            // This fires once MagnetHeight passes -4 beyond 180, well before the -17 drop below,
            // so the closing fade starts while the crane is still lowering.
            if (!missionEnd && craneAngle >= 180 && Crane.MagnetHeight < -4)
            {
                EndCraneMove();
            }

            yield return yi;
            // Checked after the frame yield: below -17 the container is dropped and hidden, the
            // crane reset and the coroutine stopped.
            if (craneAngle >= 180 && Crane.MagnetHeight < -17)
            {
                Crane.Drop();
                Container.SetActive(false);
                Crane.Reset();
                StopCoroutine("RotateCrane");
                

            }
        }
    }

    void GrabbedContainer()
    {
        containerOnCrane = true;
    }

    void EndCraneMove()
    {
        Crane.OnPickedUp -= GrabbedContainer;
        missionEnd = true;
        BlackScreen.Instance.Show(1.5f, ENDITALREADY);
    }

    private void ENDITALREADY()
    {
        UIGamePanel.I.gameObject.SetActive(true);
        CraneCam.gameObject.SetActive(false);
        motionCam.TurnOn();
        Crane.gameObject.transform.SetParent(null);
        Player.Info.RB.useGravity = true;
        Player.Info.CLD.enabled = true;
        Player.Info.GO.SetActive(true);
        motionJoy.Show();
        motionCam.SetMode(CameraState.HANDLE);
        CheckPointArrow.Instance.FullClear();
        // A vehicle is spawned only when both prefab and position are set; TaskComplete runs last,
        // after the fade-out starts.
        if (prefabVehAfterMission != null && positionVehAfterMission != null)
        {
            Instantiate(prefabVehAfterMission, positionVehAfterMission.position, positionVehAfterMission.rotation);
        }
        BlackScreen.Instance.Hide(1.5f);
        manager.TaskComplete();
        
    }

    public void TaskRelease()
    {
        CranesEnvironment.I.Activation(manager.Global.CraneID,true);
        Destroy(gameObject, 0.5f);
    }
}
