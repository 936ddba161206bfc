/*
 * Runs the step where the player takes Tommy's car to the garage. StartMission restores traffic,
 * police and pedestrian spawning, opens the garage door and subscribes to vehicle entry and exit,
 * garage actions, and deaths of the player and of Tommy's car, either death failing the mission.
 * Entering a vehicle checks the current waypoint with GetInData; leaving one before any garage
 * action restores the important target. Completion and failure both go through Missioncomplete,
 * which records mission 2 only on success, unsubscribes and destroys the object.
 */
using UnityEngine;
using System;

namespace PrilaVan
{
    // Killing Tommy
    public class Mission2_3 : IMission
    {
        public static event Action PlayerSeatTommyCar;
        public static event Action PlayerPutCarInGarage;

        private DestinationData playerDestination = new DestinationData();
        /// <summary>
        /// Supplies Tommy's car; its CarLife death fails the mission.
        /// </summary>
        [SerializeField] private IObjectForWaypoint m_TommyCar;

        /// <summary>
        /// Set by any garage vehicle action and never cleared; once set, leaving a vehicle no
        /// longer resets the target.
        /// </summary>
        private bool m_Doveztachky;

        void Start()
        {
            // Keeps Update idle until StartMission has finished.
            IsMissionEnd = true;
            StartMission();
        }

        private void ShowTooltip(bool state = false, string str = null)
        {
            if (state)
            {
                MissionTooltip.Instance.ShowTooltip(str);
            }
            else
            {
                MissionTooltip.Instance.HideTooltip();
            }
        }

        public void ToolTipGetInVeh()
        {
            ShowTooltip(true, ConstStrings.GetInCar);
        }

        public void ToolTipGoToGarage()
        {
            ShowTooltip(true, StaticData.RUL ? "Доберись до гаража" : "Go to garage");
        }

        private void MissionFailed(GameObject obj)
        {
            OnMissionFaled(obj);
        }


        public void StartMission()
        {
            base.StartMission();
            OnCompleteMission += Missioncomplete;
			OnMissionFaled += o=>Missioncomplete(false);
			PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
            PlayerController.I.VehicleControl.InVeh += OnSeatTarget;
            PlayerController.I.VehicleControl.OutVeh += OnOutTarget;
            IsMissionEnd = false;

            GarageController.I.VehicleActionWithGarage += OnVehicleActionInGarage;
            // These calls switch back on the traffic, police and pedestrian spawning that
            // SceneForMission2.Start turns off.
            TSTrafficSpawner.I.ActiveAllCars(true, true);
            FMPoliceController.SpawnStopAll(false);
            FMPoliceTraffic.StopSpawn(false);
            WalkerMetaController.I.IsSpawningOnDistance = true;
            WalkerMetaController.I.IsDespawningOnDistance = true;

            m_TommyCar.Get().GetComponent<CarLife>().OnDeath += MissionFailed;

            GarageController.I.carDoor.OpenDoor();

            TouchPad.I.Active(true);
        }

        private void OnVehicleActionInGarage(IdentifierClass ID, int slot, bool status)
        {
            // The ID, slot and status arguments are ignored; any garage action counts.
            m_Doveztachky = true;
        }

        public bool IsDovezTachky()
        {
            return m_Doveztachky;
        }

        private void OnComplete() //Mission2_3
        {
            // Unsubscribes only if the car object still exists.
            if (m_TommyCar != null && m_TommyCar.Get() != null) m_TommyCar.Get().GetComponent<CarLife>().OnDeath -= MissionFailed;
			PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
			ShowTooltip(false);
            ClearTarget();
            PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
            PlayerController.I.VehicleControl.OutVeh -= OnOutTarget;
            GarageController.I.VehicleActionWithGarage -= OnVehicleActionInGarage;
        }

        public void Missioncomplete(bool sucsess)
        {
            if (sucsess)
            {
                // On success, mission 2 is recorded as complete and the player is taken out of a
                // crouch.
                MiniKostilMissionController.I.COMPLETE_MISSION(2);
                PlayerController.I.PlayerTarget.MoveControl.IsCrouch = false;
            }
            IsMissionEnd = true;
            OnComplete();
            Destroy(gameObject);
        }

        #region Tutor Character
        public void PlayDialog1()
        {
            MissionsDialogs.PlayDialog(1, 10, null);
            ToolTipGetInVeh();
        }
        #endregion

        #region Action Event Item
        public void SeatCarTommy()
        {
            if (PlayerSeatTommyCar != null) PlayerSeatTommyCar();
        }

        public void SetInGarage()
        {
            // Shows the garage immediately with the player's current vehicle, then raises
            // PlayerPutCarInGarage.
            GarageController.I.ShowGarageImmediate(PlayerController.I.VehicleControl.GetVehicle());
            if (PlayerPutCarInGarage != null) PlayerPutCarInGarage();
        }

        public void OnSeatTarget(VehicleInfo veh)
        {
            SimpleWaypoint target = GetCurrentTarget();
            if (target != null)
            {
                target.Check(new GetInData(veh));
            }
            // The garage tooltip is shown on entering any vehicle, whether or not the waypoint
            // check matches.
            ToolTipGoToGarage();
        }

        private void OnOutTarget(VehicleInfo veh)
        {
            if (m_Doveztachky)
            {
                return;
            }
            // Leaving a vehicle before any garage action points the player back to the important
            // target and asks them to get in again.
            ReturnImportantTarget();
            ToolTipGetInVeh();
        }
        #endregion

        private void Update()
        {
            if (IsMissionEnd) return;
            // Same throttled check as the other missions: check on timer expiry, then reset the
            // timer to max.
            if (m_CheckTimer.Tick())
            {
                SimpleWaypoint target = GetCurrentTarget();
                if (target != null)
                {
                    target.Check(playerDestination.Set(PlayerController.I.PlayerTarget.TF.position));
                }

                m_CheckTimer.SetTimerToMax();
            }
        }
    }
}
