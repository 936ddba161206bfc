/*
 * Logs progress through the bomb mission as fixed text messages. The constructor sets tagM to the
 * mission's label. Active subscribes or unsubscribes the handler methods on the controller's start
 * and complete events and on static events from several mission steps. Each handler makes one
 * Message call with its own description, and the start handler also switches off the caller
 * analytic.
 */
using UnityEngine;
using PrilaVan;

public class M5_Analytic : AbstractMissionAnalytic
{
    public M5_Analytic()
    {
        tagM = "<Mission Bang> ";
    }

    public override void Active(bool state)
    {
        ActiveCallerAnalytic(state);
        ActiveTeleportWindowAnalytic(state);

        // Every handler is removed before any is added, so calling Active(true) twice leaves one
        // subscription per event instead of two, and Active(false) ends after this removal block.
        // Removing a handler that was never added has no effect on a C# event.
        // MiniKostilMissionController.I must already be set before Active runs, because it is used
        // here without a null check.
        MiniKostilMissionController.I.StartMission -= MissionStart;
        MiniKostilMissionController.I.CompleteMission -= Complete;

        GetRiffleMission.BuyWeapon -= BuyWeapon;
        GetTruckMission.ZedSeatToVeh -= ZedSeatToVeh;
        GetTruckMission.PlayerToZed -= PlayerToZed;
        GetTruckMission.PlayerMoveEndToCargo -= PlayerMoveEndToCargo;
        GoToStorageKostyl.PlayerToCargo -= PlayerToCargo;
        GoToStorageKostyl.PlayerMoveEndToGetOutZed -= PlayerMoveEndToGetOutZed;
        GoToHouseMission.PlayerMoveEndToPortal -= PlayerMoveEndToPortal;
        DefendZedMission.PlayerChooseWeapon -= PlayerChooseWeapon;
        DefendZedMission.PlayerSeeZed -= PlayerSeeZed;
        DefendZedMission.ZedSetBomb -= ZedSetBomb;

        if (state)
        {
            MiniKostilMissionController.I.StartMission += MissionStart;
            MiniKostilMissionController.I.CompleteMission += Complete;

            GetRiffleMission.BuyWeapon += BuyWeapon;
            GetTruckMission.ZedSeatToVeh += ZedSeatToVeh;
            GetTruckMission.PlayerToZed += PlayerToZed;
            GetTruckMission.PlayerMoveEndToCargo += PlayerMoveEndToCargo;
            GoToStorageKostyl.PlayerToCargo += PlayerToCargo;
            GoToStorageKostyl.PlayerMoveEndToGetOutZed += PlayerMoveEndToGetOutZed;
            GoToHouseMission.PlayerMoveEndToPortal += PlayerMoveEndToPortal;
            DefendZedMission.PlayerChooseWeapon += PlayerChooseWeapon;
            DefendZedMission.PlayerSeeZed += PlayerSeeZed;
            DefendZedMission.ZedSetBomb += ZedSetBomb;
        }
    }

    void Answer()
    {
        Message("Игрок принял звонок");
    }

    void Reject()
    {
        Message("Игрок скипнул звонок");
    }

    void MissionStart(int id)
    {
        Message("Миссия с подрывом началась");
        // Only the caller analytic is turned off here; the teleport-window analytic and all event
        // subscriptions stay as Active left them.
        ActiveCallerAnalytic(false);
    }

    void Complete(int id)
    {
        Message("Миссия завершена");
    }

    void BuyWeapon()
    {
        Message("Игрок купил винтовку");
    }

    void PlayerToZed()
    {
        Message("Игрок приехал к Зеду");
    }

    void ZedSeatToVeh()
    {
        Message("Зед сел в транспорт");
    }

    void PlayerMoveEndToCargo()
    {
        Message("Игрок доехал до триггера возле грузовика");
    }

    void PlayerToCargo()
    {
        Message("Игрок сел в грузовик");
    }

    void PlayerMoveEndToGetOutZed()
    {
        Message("Игрок доехал до триггера где выходит Зед");
    }

    void PlayerMoveEndToPortal()
    {
        Message("Игрок добрался до портала на крышу");
    }

    void PlayerChooseWeapon()
    {
        Message("Игрок выбрал винтовку");
    }
    void PlayerSeeZed()
    {
        Message("Игрок увидел зеда");
    }

    void ZedSetBomb()
    {
        Message("Зед заплентил заряд");
    }
}
