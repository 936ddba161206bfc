using System;
using UnityEngine;

public class ControllerMissionMainStory : MonoBehaviour, IControllerMission
{
    public ControllerMissionUI ControllerUI;

    private IMission<MissionInfo>[] openMissions;
    private int countOpenMissions;
    private State innterState;

    private enum State
    {
        Undefined ,
        Ready,
        Stop,
        Start,
    }

    private void OnEnable()
    {
        ControllerGlobalMission.I.Register(this);
    }

    private void OnDisable()
    {
        ControllerGlobalMission.I.UnRegister(this);
    }

    private void Start()
    {
        InitMissions();
    }

    public bool StartMission()
    {
        // Always returns false.
        return false;
    }

    public void InitMissions()
    {
        innterState = State.Ready;
        // One mission object is created per entry. openMissions[i] matches currentMissions[i].
        var currentMissions = StaticMissionData.CurrentMission;
        countOpenMissions = currentMissions.Length;
        openMissions = new IMission<MissionInfo>[countOpenMissions];
        for (int i = countOpenMissions - 1; i >= 0; i--)
        {
            var missionInfo = currentMissions[i];
            var mission = missionInfo.Create().GetComponent<IMission<MissionInfo>>();
            openMissions[i] = mission;
            // Every mission is created and initialised before any is opened.
            mission.InitMission(missionInfo, this);
        }

        for (int i = countOpenMissions - 1; i >= 0; i--)
        {
            // Once the state leaves Ready, the remaining lower-index missions are not opened.
            if (innterState == State.Ready)
            {
                openMissions[i].OpenMission();
            }
            else
                break;
        }
    }

    public event Action MissionStart;

    public void OnChangeMission(MissionInfo info)
    {
        switch (info.State)
        {
            case MissionState.Start:
            {
                // Only Start is handled. Active(true), at the end of the running mission, returns
                // the state to Ready.
                innterState = State.Start;
                if (MissionStart != null)
                    MissionStart();
                break;
            }
        }
    }

    /// <summary>
    /// Enabling comes when the running mission ends, so a started controller is Ready again and
    /// reopens its missions. Disabling closes them all whatever the state.
    /// </summary>
    public void Active(bool state)
    {
        if (state && innterState == State.Start)
            innterState = State.Ready;
        for (int i = countOpenMissions - 1; i >= 0; i--)
        {
            if (state)
            {
                if (innterState == State.Ready)
                    openMissions[i].OpenMission();
            }
            else
                openMissions[i].CloseMission();
        }
    }

    public event Action MissionEnd;

    public void BreakMission()
    {
    }
}
