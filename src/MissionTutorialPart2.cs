/*
 * Runs the tutorial leg after the chase. A cutscene sends Z to PosZ with traffic disabled. The
 * player must then get into the mission car and drive it into Checkpoint, which ends the part. An
 * arrow, a tooltip and a flashing UI image guide the player, switching targets as the player
 * enters or leaves the car. The part puts crane, container and doors in the shared data and raises
 * static events at set moments. If the car dies or the player respawns, TaskBreak fades out and
 * reports failure to the manager.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using PrilaVan;

// Ехать за машиной до корабля и зайти в контейнер

public class MissionTutorialPart2 : MonoBehaviour, ITask<MissionTutorialMain>
{
    public static event Action PlaySeatInVehicle;//в миссиях в туториале игрок может не правильно засчитывать садится или нет
    public static event Action<string> PlayerEnterZone;
    static void SetPlayerEnterZone(string str)
    {
        if (PlayerEnterZone != null)
            PlayerEnterZone(str);
    }
    public static event Action PlayerDrivePort;
    [Serializable]
    class AnalyticZonesForPart2
    {
        [SerializeField]
        BoxCollider North;
        [SerializeField]
        BoxCollider South;
        [SerializeField]
        BoxCollider Center;
        [SerializeField]
        BoxCollider West;
        [SerializeField]
        BoxCollider East;
        /// <summary>
        /// Static, so once any instance reports a zone, no instance reports again while the value
        /// stays set.
        /// </summary>
        static bool m_End;
        void Send(string str)
        {
            m_End = true;
            SetPlayerEnterZone(str);
        }
        public void Update()
        {
            if (m_End)
                return;

            // Called each frame from the part's Update, but only after the cutscene has ended.
            Vector3 pos = Player.CurrentObjectPlayerControl.position;
            if (CheckZone(North, pos))
            {
                Send("North");
                return;
            }
            if (CheckZone(South, pos))
            {
                Send("South");
                return;
            }
            if (CheckZone(West, pos))
            {
                Send("West");
                return;
            }
            if (CheckZone(East, pos))
            {
                Send("East");
                return;
            }
        }
        bool CheckZone(BoxCollider cld, Vector3 pos)
        {
            return cld.bounds.Contains(pos);
        }
    }
    public TriggerZone Checkpoint;
    public CharacterInfo Z;
    public Transform PosZ;
    public Transform CarStartPos;
    public Transform PlayerStartPos;

    public GameObject Crane;
    public GameObject Container;
    public Transform[] ContainerDoors;
    public CarFliper Fliper;
    [SerializeField]
    private int craneID;
    [SerializeField]
    AnalyticZonesForPart2 m_AnalyticZones;
    [SerializeField]
    TriggerZone m_ForAnalytics;

    public static event Action PlayerEnterTriggerContainer;
    public static event Action PlaySplashGetInCarHospital;
    public static event Action SetPlayerHospital;

    MissionTutorialMain manager;

    Transform target;

    public GameObject prefabCar;

    VehicleInfo vehInf;

    static bool m_IsWasTutorShown;

    bool stateFlick;
    Coroutine crtn;
    Image flickImage;

    public event Action EndPartMission;

    bool m_ZWasEnd;

    int stateTask;

    void Awake()
    {
        MobileJoystick.I.Hide();
    }

    void EndPart()
    {
        Checkpoint.Enter -= EndPart;
        CheckPointArrow.Instance.Remove(Checkpoint.TF);

        PlayerController.I.VehicleControl.InVeh -= ChangeArrowTargetCP;
        PlayerController.I.VehicleControl.OutVeh -= ChangeArrowTargetCar;
        ShowTooltip(false);

        // Detached from their parents with world pose kept, so they no longer follow any parent's
        // movement or lifetime.
        Crane.transform.SetParent(null, true);
        Container.transform.SetParent(null, true);
        if (PlayerEnterTriggerContainer != null)
            PlayerEnterTriggerContainer();
        manager.TaskComplete();
    }

    /// <summary>
    /// Starts the driving phase. The arrow points at the car, and vehicle enter and leave events
    /// swap it between car and checkpoint until Checkpoint is entered.
    /// </summary>
    void StartMoveToContainer()
    {
        CheckPointArrow.Instance.AddTarget(target);
        ShowTooltip(true, ConstStrings.GetInCar);
        PlayerController.I.VehicleControl.InVeh += ChangeArrowTargetCP;
        PlayerController.I.VehicleControl.OutVeh += ChangeArrowTargetCar;
        Checkpoint.Enter += EndPart;
    }

    void ShowTooltip(bool state = false, string str = null)
    {
        if (state)
            MissionTooltip.Instance.ShowTooltip(str);
        else
            MissionTooltip.Instance.HideTooltip();
    }

    /// <summary>
    /// Static, so the seat event fires once while the value stays set, even across reruns of this
    /// part.
    /// </summary>
    static bool seatEventRaised;
    void ChangeArrowTargetCP(VehicleInfo sender)
    {
        // Only entering the mission car counts; other vehicles leave the arrow and checkpoint
        // unchanged.
        if (sender.TF == target)
        {
            if (!seatEventRaised)
            {
                seatEventRaised = true;
                if (PlaySeatInVehicle != null)
                    PlaySeatInVehicle();
            }
            Checkpoint.Active(true);
            CheckPointArrow.Instance.Remove(target);
            CheckPointArrow.Instance.AddTarget(Checkpoint.TF);
            ShowTooltip(true, StaticData.RUL ? "Едь в порт" : "Go to port");
        }
    }

    /// <summary>
    /// Leaving any vehicle turns the checkpoint off and points the arrow back at the car.
    /// </summary>
    void ChangeArrowTargetCar(VehicleInfo sender)
    {
        Checkpoint.Active(false);
        CheckPointArrow.Instance.Remove(Checkpoint.TF);
        CheckPointArrow.Instance.AddTarget(target);
        ShowTooltip(true, ConstStrings.GetInCar);
    }


    void ActionOnShowBlackScreen(System.Action act, float time = -1)
    {
        BlackScreen.Instance.Show(time, act, true);
    }

    void ActionOnHideBlackScreen(System.Action act, float time = -1)
    {
        BlackScreen.Instance.Hide(time, act, true);
    }

    public void TaskStart(MissionTutorialMain task)
    {
        manager = task;
        CheckPointArrow.Instance.FullClear();

        // Published in the shared data, so they stay reachable after this part is released.
        manager.Global.Crane = Crane;
        manager.Global.Container = Container;
        manager.Global.ContainerDoors = ContainerDoors;
        // Doors become children of the container with world pose kept, so they move with it.
        foreach (var door in ContainerDoors)
            door.SetParent(Container.transform, true);
        // A null car means no earlier part built one, as when Part1 is skipped. A fresh car with
        // special colour 1 is created here.
        if (manager.Global.PlayerCar == null)
        {
            ///Инициализация машины
            var CI = Instantiate(prefabCar).GetComponent<CarInfo>();
            var CD = CI.GetComponent<CarDetails>();
            CD.IsSpecialColor = true;
            CD.p_SpecialColor = 1;
            manager.Global.PlayerCar = CI;

        }

        vehInf = manager.Global.PlayerCar;
        target = manager.Global.PlayerCar.TF;

        InitDefault();

        // The cutscene starts only after the 1.5-second fade-in.
        ActionOnHideBlackScreen(Z_CUTSCENE, 1.5f);

        flickImage = UIGamePanel.I.CEB.GetComponent<Image>();

        manager.Global.CraneID = craneID;
        CranesEnvironment.I.Activation(craneID, false);

        if (SetPlayerHospital != null)
            SetPlayerHospital();
    }

    void Update()
    {
        // Zone analytics run only after ZComplete sets m_ZWasEnd.
        if (m_ZWasEnd)
            m_AnalyticZones.Update();

        // stateFlick is true while the flash coroutine runs. It starts when the player's target
        // vehicle becomes the mission car. It stops once there is no target or the player is
        // inside any vehicle, so Flicking(true) is never called twice in a row.
        if (!stateFlick)
        {
            if (Player.Info.GetCarControl.GetTargetVehicle() == vehInf)
            {
                stateFlick = true;
                // Static, so the car-seat splash shows once, even if the part reruns after a
                // failure.
                if (!m_IsWasTutorShown)
                {
                    m_IsWasTutorShown = true;
                    BlackScreen.Instance.Hide(-1f, null, false);
                    SplashTutorial.I.SetOnTutorial(SplashTutorialType.CarSeat);
                    if (PlaySplashGetInCarHospital != null)
                        PlaySplashGetInCarHospital();
                }
                Flicking(stateFlick);
            }
        }
        else if (Player.Info.GetCarControl.GetTargetVehicle() == null || Player.Info.GetCarControl.GetCurrentVehicle() != null)
        {
            stateFlick = false;
            Flicking(stateFlick);
        }
    }

    void Flicking(bool state)
    {
        if (state)
            crtn = StartCoroutine(FlickCoroutine());
        else if (crtn != null)
        {
            StopCoroutine(crtn);
            crtn = null;
            // Restores opaque white after the flash is stopped mid-cycle.
            flickImage.color = Color.white;
        }

    }

    void OnDeactivate()
    {
        Flicking(false);
    }

    IEnumerator FlickCoroutine()
    {
        if (flickImage == null)
            yield break;
        Color clr = flickImage.color;
        float speed = 2;
        float timer = 0;
        float sign = 1;
        while (true)
        {

            // timer moves between 0 and 1 at twice the delta time, so each rise or fall takes half
            // a second of TimeManager time. Alpha maps it to the range 0.5 to 1; for example,
            // timer 0.5 gives 0.75.
            timer += TimeManager.TimeDeltaTime * sign * speed;
            if (timer > 1)
            {
                timer = 1;
                sign = -1;
            }
            if (timer < 0)
            {
                timer = 0;
                sign = 1;
            }
            clr.a = timer * 0.5f + 0.5f;
            flickImage.color = clr;
            yield return null;
        }
    }

    private void Analytics_PlayerEnterInPort()
    {
        // Unsubscribes first, so the port event is raised only once.
        m_ForAnalytics.Enter -= Analytics_PlayerEnterInPort;
        if (PlayerDrivePort != null)
            PlayerDrivePort();

    }

    void InitDefault()
    {
        ControllerMiscPolice.I.Stars = 0;
        m_ForAnalytics.Enter += Analytics_PlayerEnterInPort;
        CarInfo pci = manager.Global.PlayerCar;
        // An active car gets its life reset, while an inactive one is switched back on.
        // Immortality set by Part1 is cleared below.
        if (pci.GO.activeSelf)
            manager.Global.PlayerCar.LifeControl.SetDefault();
        else
            pci.GO.SetActive(true);

        pci.Controller.CanControl = false;
        pci.LifeControl.Immortal = false;
        pci.TF.position = CarStartPos.position;
        pci.TF.rotation = CarStartPos.rotation;
        pci.Controller.FullStop();
        // Removing before adding means repeated calls on the same instance never subscribe twice.
        pci.LifeControl.OnDeath -= OnDeathCar;
        pci.LifeControl.OnDeath += OnDeathCar;
        Fliper.Target = pci.RB;

        FreeLookCam.I.SetMode(CameraState.FixedDirection);
        FreeLookCam.I.LookAt(Z.TF);

        // A dead player is respawned and reset at the start point. A living player is first taken
        // out of any vehicle.
        if (!Player.Info.LifeControl.isLived)
        {
            WalkLifeController.I.OnRespawnPlayer();
            Player.Info.Character.SetDefault(PlayerStartPos.position, PlayerStartPos.rotation, true);
        }
        else
        {
            if (Player.Info.GetCarControl.CharInVehicle)
                PlayerController.I.VehicleControl.GetOutOfVehicleWithBlockOffer();
            Player.Info.Character.SetDefault(PlayerStartPos.position, PlayerStartPos.rotation, false);
        }

    }

    void OnDeathCar(GameObject sender)
    {
        // Car death fails the part through TaskBreak.
        TaskBreak();
    }

    void Z_CUTSCENE()
    {
        MissionsDialogs.PlayDialog(0, 10);
        Z.GO.SetActive(true);
        Z.AI.SetTarget(PosZ);

        // Traffic is disabled for the cutscene and re-enabled in ZComplete, which is hooked to
        // Z.AI's WasReachedTarget event.
        TSTrafficSpawner.I.ActiveAllCars(false, true);
        Z.AI.WasReachedTarget += ZComplete;
    }

    void ZComplete()
    {
        UIGamePanel.I.gameObject.SetActive(true);

        FreeLookCam.I.SetMode(CameraState.HANDLE);
        TSTrafficSpawner.I.ActiveAllCars(true, true);
        WalkerMetaController.I.IsSpawningOnDistance = true;
        MobileJoystick.I.Show();
        Z.GO.SetActive(false);
        StartMoveToContainer();
        m_ZWasEnd = true;
    }



    /// <summary>
    /// The mission car is kept. Only this part's handlers are detached before the object is
    /// destroyed.
    /// </summary>
    public void TaskRelease()
    {
        ShowTooltip(false);
        PlayerController.I.VehicleControl.InVeh -= ChangeArrowTargetCP;
        PlayerController.I.VehicleControl.OutVeh -= ChangeArrowTargetCar;
        manager.Global.PlayerCar.LifeControl.OnDeath -= OnDeathCar;

        Destroy(gameObject);
    }

    public int GetState()
    {
        return stateTask;
    }

    public void TaskBreak()
    {

        ShowTooltip(false);
        // stateTask 2 marks a break in progress. Car death and the respawn pre-action both call
        // this, and the guard lets only one 3-second fade lead to manager.TaskFail.
        if (stateTask == 2)
            return;
        stateTask = 2;
        ActionOnShowBlackScreen(manager.TaskFail, 3f);
    }
}
