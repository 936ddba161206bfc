/*
 * Lets only one registered mission controller run at a time. When a controller raises
 * MissionStart, it becomes the current mission and every registered controller is deactivated.
 * When it raises MissionEnd, the current mission is cleared and all controllers are reactivated.
 * The static I, set in Awake, lets other scripts reach this coordinator, and a player death breaks
 * the current mission.
 */
using UnityEngine;

public class ControllerGlobalMission : MonoBehaviour
{

    public static ControllerGlobalMission I;

    /// <summary>
    /// Holds exactly countControllers entries, because Register and UnRegister replace the array
    /// with a new one of the new size.
    /// </summary>
    private IControllerMission[] controllersMission;

    private IControllerMission currentActive;

    private int countControllers = 0;

    private void Awake()
    {
        I = this;
    }

    public bool ActiveMission;
    public bool CloseOpenMissions;
    private bool activeMission;
    private bool closeOpenMissions;


    public void ActiveMissions(bool state)
    {
        // Repeated activation is skipped, but deactivation always reaches every controller.
        if (activeMission && state)
            return;
        ActiveMission = activeMission = state;
        for (int i = countControllers - 1; i >= 0; --i)
        {
            controllersMission[i].Active(state);
        }
    }

    private void StartMission()
    {
        CloseOpenMissions = closeOpenMissions = true;
        ActiveMissions(false);
    }

    private void EndMission()
    {
        currentActive = null;
        CloseOpenMissions = closeOpenMissions = false;
        ActiveMissions(true);
    }

    public void Register(IControllerMission control)
    {
        // A copy one slot larger keeps the array length equal to countControllers after the
        // increment below.
        IControllerMission[] controllers = new IControllerMission[countControllers + 1];
        for (int i = countControllers - 1; i >= 0; --i)
            controllers[i] = controllersMission[i];
        controllers[countControllers] = control;
        // Multicast handlers run in the order they were added, so currentActive is set before
        // StartMission deactivates everything.
        control.MissionStart += () => currentActive = control;
        control.MissionStart += StartMission;
        control.MissionEnd += EndMission;
        countControllers++;
        controllersMission = controllers;
    }

    public void UnRegister(IControllerMission control)
    {
        int index = -1;
        for (int i = countControllers - 1; i >= 0; --i)
        {
            if (controllersMission[i] == control)
            {
                index = i;
                break;
            }
        }
        // A control that was never registered is ignored.
        if (index < 0)
            return;
        IControllerMission[] controllers = new IControllerMission[countControllers - 1];
        for (int i = 0, j = 0; i < countControllers; ++i)
        {
            if (i != index)
                controllers[j++] = controllersMission[i];
        }
        // Clearing the current mission keeps DeathPlayer from breaking a controller that is no
        // longer registered.
        if (currentActive == control)
            currentActive = null;
        control.MissionStart -= StartMission;
        control.MissionEnd -= EndMission;
        countControllers--;
        controllersMission = controllers;
    }


    private void DeathPlayer(GameObject sender)
    {
        if (currentActive != null)
            currentActive.BreakMission();
    }

    void Start()
    {
        // Each player death calls BreakMission on the current mission, if there is one.
        Player.Info.LifeControl.OnDeath += DeathPlayer;
    }
}
