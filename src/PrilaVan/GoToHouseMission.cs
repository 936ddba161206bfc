/*
 * A mission that sends the player onto the roof. Starting it shows the tooltip and makes player
 * death a mission failure. Entering gotoInTrigger fades the screen to black, teleports the player
 * to targetTeleport with the camera looking at looooooooook, then fades back in;
 * CheckGotoInTrigger returns true once the fade-in ends. While the mission runs, Update passes the
 * player's position to the current target on a timer. Success and failure both unhook the death
 * handler, hide the tooltip and destroy the mission object.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace PrilaVan {
public class GoToHouseMission : IMission
{
    private DestinationData playerDestination = new DestinationData();
    [SerializeField]
    private Transform looooooooook;
    [SerializeField]
    private TriggerZone gotoInTrigger;

    [SerializeField]
    private Transform targetTeleport;

    private bool gotoInPlayerTriggerBool;

    public static event Action PlayerMoveEndToPortal;

    private void Start()
    {
        IsMissionEnd = true;
        StartMission();
        gotoInTrigger.Enter += TriggerOn;
    }

    private void OnApplicationQuit()
    {
        // If the application quits mid-mission, the clothing is restored the same way as on the
        // failure path of Missioncomplete.
        DefendZedMission.SetLastCloth();
        DefendZedMission.RemoveWorkerCloth();
    }

    private void ShowTooltip(bool state = false, string str = null)
    {
        if (state) MissionTooltip.Instance.ShowTooltip(str);
        else MissionTooltip.Instance.HideTooltip();
    }

    public void StartMission()
    {
        base.StartMission();
        OnCompleteMission += Missioncomplete;
        // Failure goes through Missioncomplete(false), which resets the clothing before the shared
        // cleanup.
        OnMissionFaled += o => Missioncomplete(false);
        PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
        ShowTooltip(true, StaticData.RUL ? "Залезай на крышу" : "Get on the roof");
        IsMissionEnd = false;
    }

    private void MissionFailed(GameObject obj)
    {
        OnMissionFaled(obj);
    }

    private void OnComplete()
    {
        PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
        ClearTarget();
        ShowTooltip();
    }
    
    public void Missioncomplete(bool sucsess)
    {
        if (!sucsess)
        {
            DefendZedMission.SetLastCloth();

            // возвращение дефолтной одежда мертигасу
            DefendZedMission.RemoveWorkerCloth();
        }

        IsMissionEnd = true;
        OnComplete();
        // Destroying the GameObject after OnComplete stops Update and any later trigger callbacks
        // for this mission.
        Destroy(gameObject);
    }

    public bool CheckGotoInTrigger()
    {
        return (gotoInPlayerTriggerBool);
    }

    public void TriggerOn()
    {
        // The handler unsubscribes first, so the fade sequence starts only once even if the player
        // enters the zone again.
        gotoInTrigger.Enter -= TriggerOn;
        // Fades to black, then TriggerBlackScreenShown teleports the player behind the black screen and
        // starts the fade back in.
        BlackScreen.Instance.Show(2, TriggerBlackScreenShown, false);
    }

    private void TriggerBlackScreenShown()
    {
        BlackScreen.Instance.Hide(2, TriggerBlackScreenHidden, false);
        ShowTooltip();
        TeleportPlayer();
    }

    private void TriggerBlackScreenHidden()
    {
        gotoInPlayerTriggerBool = true;
    }

    //----Дистанционная проверка игрока
    private void Update()
    {
        if (IsMissionEnd) return;

        // Whenever m_CheckTimer reports true, the player's position goes to the current target's
        // Check. The timer is then reset to its maximum before the next check.
        if (m_CheckTimer.Tick())
        { 
            var w = GetCurrentTarget();
            if (w != null) w.Check(playerDestination.Set(Player.CurrentObjectPlayerControl.position));
            m_CheckTimer.SetTimerToMax();
        }
    }

    public void GoIntoHouse_OnActivation()
    {
        TeleportPlayer();
    }

    private void TeleportPlayer()
    {
        /*  На случай если игрок сядет в машину */
        Player.CurrentObjectPlayerControl.position = targetTeleport.position;
        Player.CurrentObjectPlayerControl.rotation = targetTeleport.rotation;
        FreeLookCam.I.LookAt(looooooooook);
        // The null check is needed because the static event has no subscribers until another
        // script adds one.
        if (PlayerMoveEndToPortal != null)
            PlayerMoveEndToPortal();
    }
}
}
