using System;
using UnityEngine;

/// <summary>
/// Keeps track of the story or side mission being played: StartMission and CompleteMission report
/// its id, completed missions are saved in PD.CompletedMissions. Automatic ads wait while a mission
/// runs.
/// </summary>
public class MiniKostilMissionController : MonoBehaviour
{
    public static MiniKostilMissionController I;

    public ControllerMissionUI MissionUI;

    public event Action<int> StartMission;
    public event Action<int> CompleteMission;

    /// <summary>
    /// Set once the player has had a tank (the bonus or the story tank).
    /// </summary>
    public static bool IsTank { get; private set; }

    int currentMission = -1;

    public bool HaveMission
    {
        get { return currentMission >= 0; }
    }

    public bool CanAd
    {
        get { return !HaveMission; }
    }

    public static void SetIsTank()
    {
        IsTank = true;
    }

    void Awake()
    {
        I = this;
    }

    public void START_MISSION(int id)
    {
        currentMission = id;
        if (StartMission != null)
            StartMission(id);
    }

    /// <summary>
    /// The running mission ended without completing: it failed for good or was given up.
    /// </summary>
    public void CLEAR_MISSION()
    {
        currentMission = -1;
    }

    public void COMPLETE_MISSION(int id)
    {
        currentMission = -1;
        if (StaticData.PD.CompletedMissions == null)
            StaticData.PD.CompletedMissions = new System.Collections.Generic.Dictionary<int, int>();
        StaticData.PD.CompletedMissions[id] = 1;
        StaticData.SavePlayerData();
        if (CompleteMission != null)
            CompleteMission(id);
    }
}
