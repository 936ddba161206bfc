/*
 * Runs one race at a time in a fixed order: Steady pairs starts[id] with paths[id], spawns the
 * grid, and hooks the player's car, deaths, vehicle entry and exit, and mission end; then
 * Countdown releases the rivals. CountPositions advances the rivals' laps, Update times how long
 * the player stays out of the car, and the RacePlayerVeh added to the car reports the player's own
 * finish. Every ending goes through Finish, which runs Clear and then raises OnEndRace followed by
 * either OnWin or OnInterruptRace. The active flag is the shared state that lets a race be torn
 * down only once.
 */
using System;
using System.Collections;
using AreaArchitect;
using SOLTAZO;
using UnityEngine;

/// <summary>
/// Runs a race: Steady builds the start grid of the chosen track and seats the player, counts
/// down, then the rivals drive the track path. The player wins by finishing all laps first; a
/// rival finishing first, the player's or the car's death, or staying out of the car too long
/// interrupts the race.
/// </summary>
public class RaceController : MonoBehaviour
{
    /// <summary>
    /// A rival counts as at the last path point only while its _dist is below 10, so CountPositions
    /// needs it to come this close.
    /// </summary>
    private const float RivalPointRadius = 10f;

    /// <summary>
    /// Set by the most recent Awake; other code reaches the race through it.
    /// </summary>
    public static RaceController I;

    public event Action OnStartRace;
    public event Action OnEndRace;
    public event Action OnWin;
    public event Action OnInterruptRace;
    public event Action<int> TimeToStart;

    [SerializeField] private StartPositionsInfo[] starts;
    [SerializeField] private WayPointsPathData[] paths;
    /// <summary>
    /// Seconds before the start: with 3, TimeToStart gets 3, 2 and 1 one second apart, then 0 as
    /// the rivals start.
    /// </summary>
    [SerializeField] private int countdown = 3;
    /// <summary>
    /// Seconds the player may stay out of the race car, once the race is running, before the race
    /// is interrupted.
    /// </summary>
    [SerializeField] private float outOfCarTime = 10f;

    /// <summary>
    /// Hidden at Awake and at every Clear; its transform is handed to the player's RacePlayerVeh.
    /// </summary>
    public GameObject CheckPoint;

    /// <summary>
    /// Laps to win, read by Steady and by CountPositions, so it must be set before Steady.
    /// </summary>
    [HideInInspector] public int Cicles;
    [HideInInspector] public bool RaceNow;
    [HideInInspector] public GroundVehicle PlayerVeh;
    [HideInInspector] public GameObject[] NPCVehicles = new GameObject[0];
    [HideInInspector] public TSTrafficAI[] NpcAIs = new TSTrafficAI[0];
    [HideInInspector] public int[] NpcCicles = new int[0];
    [HideInInspector] public RacePlayerVeh RPV;

    private RaceState state;
    /// <summary>
    /// True from the end of Steady until Clear; Finish and OnMissionEnd check it so an ending is
    /// handled once.
    /// </summary>
    private bool active;
    private bool playerOut;
    private float outTimer;
    private CarLife carLife;

    void Awake()
    {
        I = this;
        state = GetComponent<RaceState>();
        CheckPoint.SetActive(false);
    }

    void OnEnable()
    {
        SOLTAZOMissionControl.MissionEnd += OnMissionEnd;
    }

    void OnDisable()
    {
        SOLTAZOMissionControl.MissionEnd -= OnMissionEnd;
    }

    /// <summary>
    /// Prepares track number id (its start grid and path) with Cicles laps and starts the
    /// countdown.
    /// </summary>
    public void Steady(int id)
    {
        // A race already running is torn down first so its rivals and subscriptions do not linger.
        if (active)
            Clear();

        // starts and paths are paired by index, so id must be valid in both arrays.
        StartPositionsInfo start = starts[id];
        WayPointsPathData path = paths[id];
        start.Spawn();

        NPCVehicles = start.Cars;
        // The player's car is the vehicle of the grid's first interactive zone.
        PlayerVeh = start.GetComponent<InteractiveVehicleStore>().InteractiveZones[0].Vehicle.GetComponent<GroundVehicle>();
        NpcAIs = new TSTrafficAI[NPCVehicles.Length];
        NpcCicles = new int[NPCVehicles.Length];
        for (int i = 0; i < NPCVehicles.Length; i++)
        {
            NpcAIs[i] = NPCVehicles[i].GetComponent<TSTrafficAI>();
            NpcAIs[i].SetPath(path);
            // Mode None keeps the rivals parked on the grid until Countdown switches them to
            // FollowPath.
            NpcAIs[i].Mode = TSTrafficAI.AIMode.None;
            NpcAIs[i].enabled = true;
        }

        // Added for each race and destroyed in Clear, so every race gets a fresh lap tracker.
        RPV = PlayerVeh.GO.AddComponent<RacePlayerVeh>();
        RPV.Init(path, Cicles, CheckPoint.transform);
        RPV.End += OnPlayerFinish;

        carLife = PlayerVeh.GetComponent<CarLife>();
        carLife.OnDeath += OnDeath;
        // The car's death and the player's death end the race through the same handler.
        Player.Info.LifeControl.OnDeath += OnDeath;
        PlayerController.I.VehicleControl.InVeh += OnInVehicle;
        PlayerController.I.VehicleControl.OutVeh += OnOutVehicle;
        playerOut = false;
        active = true;

        // RaceState is reset before OnStartRace fires, so listeners see the new race's state.
        state.Init();
        if (OnStartRace != null)
            OnStartRace();
        StartCoroutine(Countdown());
    }

    private IEnumerator Countdown()
    {
        for (int i = countdown; i > 0; i--)
        {
            if (TimeToStart != null)
                TimeToStart(i);
            yield return new WaitForSeconds(1);
        }
        if (TimeToStart != null)
            TimeToStart(0);

        RaceNow = true;
        for (int i = 0; i < NpcAIs.Length; i++)
        {
            NpcAIs[i].Mode = TSTrafficAI.AIMode.FollowPath;
        }
    }

    /// <summary>
    /// Counts the rivals' laps: a rival at the last point of the path starts its next lap. A rival
    /// that finishes all laps ends the race.
    /// </summary>
    public void CountPositions()
    {
        for (int i = 0; i < NpcAIs.Length; i++)
        {
            TSTrafficAI ai = NpcAIs[i];
            // A rival within range of the last point has a lap counted and its waypoint reset to
            // 0, which also stops the same arrival from counting twice. With Cicles 2, the second
            // arrival brings its count to 2 and ends the race as a loss.
            if (ai.GetCurrentWPPointNum() == ai.GetPathLength() - 1 && ai._dist < RivalPointRadius)
            {
                NpcCicles[i]++;
                ai.SetCurrentWPPointNum(0);
                if (NpcCicles[i] >= Cicles)
                {
                    Finish(false);
                    // Finish has destroyed the rivals, so the loop must stop here.
                    return;
                }
            }
        }
    }

    void Update()
    {
        // The out-of-car clock runs only after the countdown and only while the player is out.
        if (!RaceNow || !playerOut)
            return;

        outTimer += Time.deltaTime;
        if (outTimer >= outOfCarTime)
            Finish(false);
    }

    private void OnInVehicle(VehicleInfo veh)
    {
        if (veh == PlayerVeh)
            playerOut = false;
    }

    private void OnOutVehicle(VehicleInfo veh)
    {
        if (veh == PlayerVeh)
        {
            playerOut = true;
            // Each exit restarts the full allowance; getting back in only stops the clock.
            outTimer = 0;
        }
    }

    private void OnDeath(GameObject sender)
    {
        Finish(false);
    }

    private void OnPlayerFinish()
    {
        Finish(true);
    }

    private void OnMissionEnd()
    {
        if (active)
            Finish(false);
    }

    private void Finish(bool win)
    {
        // A second ending, such as the car and the player dying in the same frame, is ignored.
        if (!active)
            return;

        // Clear runs first, so OnEndRace handlers find the race already stopped.
        Clear();
        if (OnEndRace != null)
            OnEndRace();
        if (win)
        {
            if (OnWin != null)
                OnWin();
        }
        else if (OnInterruptRace != null)
        {
            OnInterruptRace();
        }
    }

    private void Clear()
    {
        active = false;
        RaceNow = false;
        // Stops Countdown if the race ends before the rivals were released.
        StopAllCoroutines();
        CheckPoint.SetActive(false);

        RPV.End -= OnPlayerFinish;
        Destroy(RPV);
        if (carLife != null)
            carLife.OnDeath -= OnDeath;
        Player.Info.LifeControl.OnDeath -= OnDeath;
        PlayerController.I.VehicleControl.InVeh -= OnInVehicle;
        PlayerController.I.VehicleControl.OutVeh -= OnOutVehicle;

        for (int i = 0; i < NPCVehicles.Length; i++)
        {
            // Destroyed rivals compare equal to null in Unity and are skipped.
            if (NPCVehicles[i] != null)
                Destroy(NPCVehicles[i]);
        }
    }
}
