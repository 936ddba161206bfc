/*
 * A mission in which the player takes Car1, the truck, with m_Zed. Start makes m_Zed immortal and
 * puts the worker clothing on it through DefendZedMission; failure or quitting the application
 * restores the previous clothing. The mission fails if the truck, the player or m_Zed dies. The
 * current target's Check receives each vehicle the player enters, and the player's position on a
 * timer in Update. Leaving any vehicle pulls m_Zed out and repeats the get-in prompt. Completion
 * unsubscribes the vehicle and death handlers, hides the tooltip and destroys the mission object.
 */
using System;
using UnityEngine;

namespace PrilaVan {
public class GoToStorageKostyl : IMission
{
    private DestinationData playerDestination = new DestinationData();
    private bool m_GetZed;
    [SerializeField]
    private PrefabSpawnerForGetin Car1;
    [SerializeField]
    private CharacterInfo m_Zed;

    public static event Action PlayerToCargo;
    public static event Action PlayerMoveEndToGetOutZed;

    private void Start()
    {
        IsMissionEnd = true;
        StartMission();
        // m_Zed needs a Healther component, or this call throws before the rest of Start runs.
        MakeZedImmortal(true);

        // InitCloth runs before SetWorkerCloth. SetLastCloth followed by RemoveWorkerCloth undoes
        // this pair on failure or quit.
        DefendZedMission.InitCloth();

        // назначение дефолтной одежде мертигасу
        DefendZedMission.SetWorkerCloth();
    }

    private void OnApplicationQuit()
    {
        DefendZedMission.SetLastCloth();

        // возвращение дефолтной одежда мертигасу
        DefendZedMission.RemoveWorkerCloth();
    }

    public void StartMission()
    {
        base.StartMission();
        PlayerController.I.VehicleControl.InVeh += OnSeatTarget;
        OnCompleteMission += Missioncomplete;
        // Failure goes through Missioncomplete(false), which restores the clothing before cleanup.
        OnMissionFaled += o=>Missioncomplete(false);
        // OnComlete calls Car1.GetCar() again. Both calls must return the same vehicle, or the
        // unsubscribe misses this handler.
        Car1.GetCar().LifeControlVehicle.OnDeath += MissionFailed;
        PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
        m_Zed.LifeControl.OnDeath += MissionFailed;
        IsMissionEnd = false;
        GetCarMsg();
        PlayerController.I.VehicleControl.OutVeh += OutVeh;
    }

    private void GetCarMsg()
    {
        ShowTooltip(true, StaticData.RUL ? "Садись в грузовик" : "Get in the truck");
    }

    private void MissionFailed(GameObject obj)
    {
        OnMissionFaled(obj);
    }

    private void OnComlete()
    {
        Car1.GetCar().LifeControlVehicle.OnDeath -= MissionFailed;
        PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
        PlayerController.I.VehicleControl.OutVeh -= OutVeh;
        PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
        m_Zed.LifeControl.OnDeath -= MissionFailed;
        ClearTarget();
        ShowTooltip();
    }

    private void OutVeh(VehicleInfo veh)
    {
        // Each time the player leaves a vehicle, m_Zed is forced out of that vehicle's passengers,
        // the get-in prompt is shown again and ReturnImportantTarget is called.
        veh.DetailsVehicle.ExitPass(m_Zed.gameObject, MotoVisualRemove.Force, false);
        GetCarMsg();
        ReturnImportantTarget();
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
        OnComlete();
        Destroy(gameObject);
    }

    public void OnSeatTarget(VehicleInfo veh)
    {
        var w = GetCurrentTarget();
        // Wraps the entered vehicle in GetInData so the current target can test it. Nothing
        // happens when there is no current target.
        if (w != null) w.Check(new GetInData(veh));
    }

    //----Дистанционная проверка игрока
    private void Update()
    {
        if (IsMissionEnd) return;

        if (m_CheckTimer.Tick())
        {
            var w = GetCurrentTarget();
            // This uses PlayerController.I.PlayerTarget.TF for the position, while
            // GoToHouseMission uses Player.CurrentObjectPlayerControl.
            if (w != null) w.Check(playerDestination.Set(PlayerController.I.PlayerTarget.TF.position));
            m_CheckTimer.SetTimerToMax();
        }

    }

    public void ZedConfirmed()
    {
        // Sets the flag that GetZed reports before the dialog plays.
        m_GetZed = true;
        MissionsDialogs.PlayDialog(2, 17, null, true);
    }

    public bool GetZed()
    {
        return m_GetZed;
    }

    public void ActiveZed(bool value)
    {
        m_Zed.gameObject.SetActive(value);
    }
    public void DestroyZed()
    {
        // The Unity null checks cover an m_Zed that was already destroyed, so repeated calls do
        // nothing.
        if (m_Zed != null && m_Zed.gameObject != null) Destroy(m_Zed.gameObject);
    }

    public void MakeZedImmortal(bool value)
    {
        m_Zed.GetComponent<Healther>().Immortal = value;
    }

    public void PlayerSeatInTruck()
    {
        ShowTooltip(true, StaticData.RUL ? "Едь к заводу Мартинаса" : "Go to the Martinas factory");
        if (PlayerToCargo != null)
            PlayerToCargo();
    }

    public void Storage_OnActivation()
    {
        if (PlayerMoveEndToGetOutZed != null)
            PlayerMoveEndToGetOutZed();
    }

    private void ShowTooltip(bool state = false, string str = null)
    {
        if (state) MissionTooltip.Instance.ShowTooltip(str);
        else MissionTooltip.Instance.HideTooltip();
    }

    public bool IsThisTrueCargo()
    {
        // True only when the vehicle the player is in is the same object that Car1 spawned.
        return Player.Info.GetCarControl.GetCurrentVehicle() == Car1.GetCar();
    }
}
}
