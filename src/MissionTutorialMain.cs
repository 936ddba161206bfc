/*
 * Runs a mission as a chain of part prefabs, one at a time. Start fades to black, loads the first
 * main-tree mission and starts it. NextTask asks the MissionInfo for the next part index,
 * instantiates that part's prefab and hands it this object. Each part reports back through
 * TaskComplete or TaskFail, which release the current part before NextTask moves on. GlobalData
 * carries objects that one part leaves for the next, and CompleteMission runs once no index
 * remains.
 */
using UnityEngine;
using System.Collections;
using PrilaVan;

public class MissionTutorialMain : MonoBehaviour, ITaskProgress<MissionTutorialMain.GlobalData>, IMission<MissionInfo>
{
    /// <summary>
    /// InitMission replaces this with a fresh instance; a later part reuses PlayerCar if an earlier
    /// part left it set.
    /// </summary>
    public class GlobalData
    {
        public CarInfo PlayerCar;
        public GameObject Crane;
        public GameObject Container;
        public Transform[] ContainerDoors;
        public int CraneID;
    }

    public SwitchTrigger trigger;

    MissionInfo info;
    int curIDPart;
    ITask<MissionTutorialMain> currentPart;
    public GlobalData Global;
    IControllerMission controller;

    IEnumerator Start()
    {
        BlackScreen.Instance.Show(-1f, null, false);
        yield return new WaitForEndOfFrame();
        InitMission(StaticMissionData.MainTreeMissions.Table[0].Core, null);
        StartMission();
    }

    public void InitMission(MissionInfo _info, IControllerMission control)
    {
        info = _info;
        Global = new GlobalData();
        info.State = MissionState.Init;
        controller = control;
    }

    public void CloseMission()
    {
        if (info.State == MissionState.Open)
            info.State = MissionState.Block;
    }

    public void OpenMission()
    {
        if (info.State == MissionState.Block || info.State == MissionState.Init)
        {
            info.State = MissionState.Open;
            StartMission();
        }
    }

    public void StartMission()
    {
        curIDPart = 0;
        WalkLifeController.I.SetManualRespawnActions(OnPreRespawnPlayer, null, null);
        info.State = MissionState.Start;
        MiniKostilMissionController.I.START_MISSION(1);
        NextTask();
    }

    /// <summary>
    /// StartMission registers this as the respawn pre-action, so a player respawn breaks whichever
    /// part is running.
    /// </summary>
    void OnPreRespawnPlayer()
    {
        currentPart.TaskBreak();
    }

    public void CompleteMission()
    {
        WalkLifeController.I.SetManualRespawnActions(null, null, null);
        if (Global.PlayerCar != null)
            Destroy(Global.PlayerCar.GO);
        Destroy(gameObject);

        MiniKostilMissionController.I.COMPLETE_MISSION(1);

        trigger.SetActive();
    }

    public void BreakMission()
    {
    }

    public void TaskComplete()
    {
        MainIterator();
    }

    void NextTask()
    {
        // A negative index from NextPart means no part remains, and the mission completes. A part
        // whose path lookup fails also ends the mission, after logging.
        curIDPart = info.NextPart(curIDPart);
        if (curIDPart > -1)
        {
            string path;

            if (info.Data.GetPartPath(curIDPart, out path))
            {
                currentPart = Instantiate(StaticMissionData.Get(path)).GetComponent<ITask<MissionTutorialMain>>();
                currentPart.TaskStart(this);
            }
            else
            {
                EditorDebugError.AnyError(GetType(), "ID " + curIDPart + " part not exist", true);
                CompleteMission();
            }
        }
        else
            CompleteMission();
    }

    void MainIterator()
    {
        currentPart.TaskRelease();
        NextTask();
    }

    public void TaskFail()
    {
        // Moves curIDPart back one step before NextTask asks for the next index. For example, a
        // failure at 1 sets 0. Any other index falls through with no action.
        switch (curIDPart)
        {
            case 0: curIDPart = -1;
                currentPart.TaskRelease();
                NextTask();
                break;
            case 1: curIDPart = 0;
                currentPart.TaskRelease();
                NextTask();
                break;
        }
    }

    public void FailMission()
    {
    }

    public void CancelMission()
    {
    }
}
