/*
 * Scripts the opening car chase. The player rides fixed in the trunk of an AI-driven car along a
 * path, two cop cars follow, and the camera looks backward. A cop that dies is respawned near the
 * player's path position until a kill count is passed. The chase ends when both cops are down
 * after that, when the car stays stalled for 20 seconds, or after 180 seconds. Ending fades to
 * black, restores the player and reports completion, leaving the car in the shared data. With Skip
 * set, the part completes at once.
 */
using UnityEngine;
using System.Collections;

public class MissionTutorialPart1 : MonoBehaviour, ITask<MissionTutorialMain>
{
    /// <summary>
    /// Kills up to this count respawn the dead cop. DeadCop ends the chase only after the count is
    /// exceeded and both current cops are dead.
    /// </summary>
    public int copsToFinish = 5;
    [SerializeField]
    public bool Skip = true;

    /// <summary>
    /// Points at the last instance that ran Awake.
    /// </summary>
    public static MissionTutorialPart1 I;

    public WayPointsPathInfo Path_Player;
    public WayPointsPathInfo RespawnPoints;
    public WayPointsPathInfo Path_Cop1;
    public WayPointsPathInfo Path_Cop2;

    public Transform playerInTrunk;
    public Transform VisualAttackCopsPoints;
    public GameObject CopCarPrefab;
    public Transform[] hitPoints;
    public Transform StartPoint_Enemy1;
    public Transform StartPoint_Enemy2;
    public Transform StartPoint_PlayerCar;

    public GameObject prefabCar;


    FreeLookCam cam;
    MobileJoystick joy;

    int CopsKilled = 0;

    CarInfo PlayerCar;
    CarInfo Cop1;
    CarInfo Cop2;
    bool finishedChase;
    float timer = 0;

    MissionTutorialMain manager;

    bool isStart = false;

    int stateTask;

    void Awake()
    {
        I = this;
    }

    /// <summary>
    /// One cached yield object is reused on every pass of the stall check instead of allocating a
    /// new one each frame.
    /// </summary>
    YieldInstruction yi_frame = new WaitForEndOfFrame();
    Coroutine cor;

    public void TaskStart(MissionTutorialMain task)
    {
        manager = task;
        cam = FreeLookCam.I;
        joy = MobileJoystick.I;
        // NextTask stores this part as currentPart before calling TaskStart. Completing here
        // therefore releases this same part at once and moves on.
        if (Skip)
            manager.TaskComplete();
        else
            StartMission();
    }

    public void TaskBreak()
    {

    }

    public int GetState()
    {
        return stateTask;
    }

    void ActionOnShowBlackScreen(System.Action act, float time = -1)
    {
        BlackScreen.Instance.Show(time, act, true);
    }

    void ActionOnHideBlackScreen(System.Action act, float time = -1)
    {
        BlackScreen.Instance.Hide(time, act, true);
    }

    #region Launcher

    public void GiveLauncher()
    {
    }
    #endregion

    void InitPlayerCar()
    {
        PlayerCar = Instantiate(prefabCar, StartPoint_PlayerCar.position, StartPoint_PlayerCar.rotation).GetComponent<CarInfo>();
        manager.Global.PlayerCar = PlayerCar;
        // Attached at zero local offset, so these points travel with the player car.
        VisualAttackCopsPoints.SetParent(PlayerCar.TF);
        VisualAttackCopsPoints.localPosition = TransEx.V3Zero;
        VisualAttackCopsPoints.localRotation = TransEx.RotZero;
        PlayerCar.Navigation.enabled = false;
        PlayerCar.LifeControl.Immortal = true;
        PlayerCar.AI.Mode = TSTrafficAI.AIMode.FollowPath;
        PlayerCar.AI.isSpeedLimited = false;
        PlayerCar.Details.BlockHowTarget = true;
        PlayerCar.Details.BlockEnterToGarage = true;
        PlayerCar.Controller.engineTorque = 4500;
    }

    void StartMission()
    {
        PlayerController.I.VehicleControl.DetectVehicle(false);
        // InitPlayerCar must run before InitPlayer and CreateCop, because both read PlayerCar: the
        // player is parented to it, and each cop's KeepUp gets it.
        InitPlayerCar();
        InitPlayer();
        cam.SetMode(CameraState.FixedDirection_HANDLE);
        joy.Hide();


        CreateCop(ref Cop1, StartPoint_Enemy1.position, StartPoint_Enemy1.rotation, false, 15);
        CreateCop(ref Cop2, StartPoint_Enemy2.position, StartPoint_Enemy2.rotation, false, 25);

        // Both cops share one handler that unsubscribes itself from both, so dialog 9 plays for
        // whichever cop dies first. Respawned cops only get DeadCop.
        Cop1.LifeControl.OnDeath += OnDeathFirstCopCar;
        Cop2.LifeControl.OnDeath += OnDeathFirstCopCar;
        // The fade takes 0.5 seconds; paths, dialog and the Update loop start only when
        // PlayMission runs afterward.
        ActionOnHideBlackScreen(PlayMission, 0.5f);
    }

    void PlayMission()
    {
        // Stops any earlier stall watcher so only one runs.
        if (cor != null) StopCoroutine(cor);
        cor = StartCoroutine(EndChaseWhenStalled());
        PlayerCar.AI.SetPath(Path_Player.DataPath);
        PlayerCar.AI.isNextPointFinal = false;
        Player.Info.GetCarControl.DisableDetect();

        Cop1.AI.SetPath(Path_Cop1.DataPath);
        Cop2.AI.SetPath(Path_Cop2.DataPath);
        MissionsDialogs.PlayDialog(0, 8);

        isStart = true;
    }

    void OnDeathFirstCopCar(GameObject sender)
    {
        Cop1.LifeControl.OnDeath -= OnDeathFirstCopCar;
        Cop2.LifeControl.OnDeath -= OnDeathFirstCopCar;
        MissionsDialogs.PlayDialog(0, 9);
    }

    IEnumerator EndChaseWhenStalled()
    {
        // time holds the moment the car was last moving, or the frame it first dropped below speed
        // 1. For example, stopping at t=100 keeps time at 100 and ends the chase once Time.time
        // passes 120. Any movement resets time to now.
        bool freezeTime = false;
        float time = 0;
        while (true)
        {
            if (PlayerCar.Controller.Speed < 1)
            {
                if (!freezeTime)
                {
                    time = Time.time;
                    freezeTime = true;
                }
            }
            else
            {
                time = Time.time;
                freezeTime = false;
            }
            if (time + 20 < Time.time)
            {
                EndChase();
                break;
            }
            yield return yi_frame;
        }

    }

    void CreateCop(ref CarInfo newCop, Vector3 pos, Quaternion rot, bool wait, float dist)
    {
        // Through ref, the caller's Cop1 or Cop2 field is replaced with the new car.
        newCop = Instantiate(CopCarPrefab, pos, rot).GetComponent<CarInfo>();
        newCop.LifeControl.OnDeath += DeadCop;
        newCop.Navigation.enabled = false;
        newCop.AI.Mode = TSTrafficAI.AIMode.FollowPath;
        newCop.Controller.engineTorque = 5500;

        // KeepUp gets the player car and the distance cutoff passed in, which is 15, 25 or 30 in
        // this file.
        var keepUp = newCop.GO.AddComponent<KeepUp>();
        keepUp.Wait = wait;
        keepUp.CarPlayer = PlayerCar;
        keepUp.distanceCutoff = dist;


    }

    void InitPlayer()
    {
        // Moved to the trunk point and parented to the car with physics and collider off, so the
        // player rides along. DeinitPlayerPt1 reverses each of these settings.
        Player.Info.TF.position = playerInTrunk.position;
        Player.Info.RB.isKinematic = true;
        Player.Info.RB.useGravity = false;
        Player.Info.CLD.enabled = false;
        Player.Info.TF.SetParent(PlayerCar.TF);
        Player.Info.LifeControl.Immortal = true;

        ChooseWeaponController.Instance.ActiveButtonsCallbackInGame(false);
        PlayerController.I.VehicleControl.DetectVehicle(false);
    }

    void DeinitPlayerPt1()
    {
        Player.Info.RB.isKinematic = false;
        Player.Info.RB.useGravity = true;
        Player.Info.CLD.enabled = true;
        Player.Info.TF.SetParent(null);
        Player.Info.MoveControl.IsCrouch = false;
        Player.Info.LifeControl.Immortal = false;

        ChooseWeaponController.Instance.ActiveButtonsCallbackInGame(true);
        PlayerController.I.VehicleControl.DetectVehicle(true);

        joy.Show();
    }

    private void Update()
    {
        if (!isStart)
            return;
        if (!finishedChase)
        {
            // Points the camera opposite the car's heading, back along the road behind it.
            cam.LookAtDirection = -PlayerCar.TF.forward;
            timer += TimeManager.TimeDeltaTime;
            // timer sums TimeManager's delta time, so the 180-second cap follows that clock.
            if (timer >= 180f)
                EndChase();
        }

    }

    public void SetVisualHit(Vector3 position)
    {
        if (hitPoints.Length == 0)
            return;

        // Squared distance is compared with 60*60 to avoid a square root. The integer Random.Range
        // excludes 256, so 101 of 256 values (about 39%) show a hit at a random hit point.
        float sqrDistance = (position - PlayerCar.TF.position).sqrMagnitude;

        if (sqrDistance < 60f * 60f && Random.Range(0, 256) >= 155)
            BulletHitPoolController.I.Hit(hitPoints[Random.Range(0, hitPoints.Length)], PlayerCar.GO);
    }

    void DeadCop(GameObject sender)
    {
        // Example with copsToFinish 5: kills 1 to 5 each respawn the dead cop. From kill 6 on
        // nothing respawns, and the chase ends on the kill that leaves both cops dead.
        CopsKilled++;
        if (CopsKilled > copsToFinish && Cop1.LifeControl.Life <= 0 && Cop2.LifeControl.Life <= 0)
        {
            EndChase();
        }
        else if (CopsKilled <= copsToFinish)
        {
            // The respawn index is the player's waypoint plus one, wrapped to 0 at the cop path's
            // end, and the new cop aims two waypoints ahead. With the player at 3 on a 10-point
            // path, the cop spawns at respawn point 4 and heads for 6. RespawnPoints needs at
            // least as many points as the cop path.
            int CurrentWayPoint = PlayerCar.AI.GetCurrentWPPointNum();
            if (sender == Cop1.GO)
            {
                // Detached from the dead car before the field is overwritten, after which the old
                // instance can no longer be reached through Cop1.
                Cop1.LifeControl.OnDeath -= DeadCop;
                CurrentWayPoint = (CurrentWayPoint + 1 >= Path_Cop1.DataPath.Count) ? 0 : CurrentWayPoint + 1;
                CreateCop(ref Cop1, RespawnPoints.DataPath.Path[CurrentWayPoint].Position,
                    PlayerCar.TF.rotation,
                    false, 15);
                Cop1.AI.SetCurrentWPPointNum((CurrentWayPoint + 2 >= Path_Cop1.DataPath.Count) ? 0 : CurrentWayPoint + 2);
                Cop1.AI.SetPath(Path_Cop1.DataPath);

            }
            else if (sender == Cop2.GO)
            {
                // For Cop2 the index is not advanced; it is only wrapped to 0 at the path's end.
                Cop2.LifeControl.OnDeath -= DeadCop;
                if (CurrentWayPoint + 1 >= Path_Cop2.DataPath.Count)
                    CurrentWayPoint = 0;
                CreateCop(ref Cop2, RespawnPoints.DataPath.Path[CurrentWayPoint].Position,
                    Quaternion.identity,
                    false, 30);
                Cop2.AI.SetCurrentWPPointNum((CurrentWayPoint + 2 >= Path_Cop2.DataPath.Count) ? 0 : CurrentWayPoint + 2);
                Cop2.AI.SetPath(Path_Cop2.DataPath);
            }
        }
    }

    void EndChase()
    {
        if (cor != null) 
            StopCoroutine(cor);
        // Fades to black over 1.5 seconds, and EndTask runs behind the black screen.
        ActionOnShowBlackScreen(EndTask, 1.5f);
    }

    void EndTask()
    {
        // Stops Update's camera steering and chase timer.
        finishedChase = true;

        PlayerCar.AI.Mode = TSTrafficAI.AIMode.None;
        PlayerCar.Details.KickAllPassengers(false, false);

        PlayerCar.Details.BlockHowTarget = false;

        cam.SetMode(CameraState.HANDLE);
        DeinitPlayerPt1();

        Player.Info.GetCarControl.BeginDetectVehicle();
        manager.TaskComplete();
    }


    void TaskComplete()
    {
        print("TaskComplete");
        manager.TaskComplete();
    }

    /// <summary>
    /// The player car stays alive because it sits in the shared data; Part2 reuses it, and
    /// CompleteMission destroys it.
    /// </summary>
    public void TaskRelease()
    {
        if (Cop1 != null) Destroy(Cop1.GO);
        if (Cop2 != null) Destroy(Cop2.GO);
        Destroy(gameObject);
    }

    /// <summary>
    /// Unlike TaskRelease, this also destroys the player car.
    /// </summary>
    void TaskFullRelease()
    {
        if (Cop1 != null) Destroy(Cop1.GO);
        if (Cop2 != null) Destroy(Cop2.GO);
        if (PlayerCar != null) Destroy(PlayerCar.GO);
        Destroy(gameObject);
    }
}
