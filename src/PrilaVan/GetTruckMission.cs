/*
 * Runs the step where the player drives to Zed, brings him along and reaches the truck.
 * StartMission fails the mission if the player or Zed dies. GoToZed_OnActivation marks Zed as
 * found, plays a dialog and raises PlayerToZed. While ZedCarCheck(true) is in effect, Update
 * tracks whether the player is driving without Zed and swaps the tooltip and zedMappedObject to
 * match. OnComplete removes the subscriptions and destroys Zed's object, and Missioncomplete then
 * destroys the mission.
 */
using System;
using UnityEngine;

namespace PrilaVan
{
    public class GetTruckMission : IMission
    {

        [SerializeField] private GameObject zedMappedObject;

        public static event System.Action PlayerToZed;
        public static event System.Action PlayerMoveEndToCargo;
        public static event System.Action ZedSeatToVeh;

        bool zedCarCheck;
        bool noZed;
        /// <summary>
        /// Holds the last value of noZed that was acted on; the tooltip is rewritten only when
        /// noZed differs from it.
        /// </summary>
        bool noZedTemp;       
        bool m_GetZed;

        [SerializeField] private PrefabSpawnerForGetin Car1;
        [SerializeField] private CharacterInfo m_Zed;
        DestinationData playerDestination = new DestinationData();

        public void ZedSeatToVehicle()
        {
            // One-shot: the handler detaches on Zed's first EndSeat before raising ZedSeatToVeh.
            m_Zed.GetCarControl.EndSeat -= ZedSeatToVehicle;
            if (ZedSeatToVeh != null)
                ZedSeatToVeh();
        }

        void Start()
        {
            IsMissionEnd = true;
            // Subscribed here rather than in StartMission, and removed only by ZedSeatToVehicle.
            m_Zed.GetCarControl.EndSeat += ZedSeatToVehicle;
            StartMission();

            MakeZedImmortal(true);
        }

        void MissionFailed(GameObject obj)
        {
            OnMissionFaled(obj);
        }

        public void StartMission()
        {
            base.StartMission();

            PlayerController.I.VehicleControl.InVeh += OnSeatTarget;
            OnCompleteMission += Missioncomplete;
            // Failure from any source is routed into Missioncomplete(false), the same teardown as
            // success.
            OnMissionFaled += (o) => Missioncomplete(false);
            PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
            m_Zed.LifeControl.OnDeath += MissionFailed;
            IsMissionEnd = false;

            PlayerController.I.VehicleControl.OutVeh += Kostil;

            ShowTooltip(true, StaticData.RUL ? "Езжай за Зедом!" : "Go to Zed!");
        }

        void ShowTooltip(bool state = false, string str = null)
        {
            if (state) MissionTooltip.Instance.ShowTooltip(str);
            else MissionTooltip.Instance.HideTooltip();

        }

        void Kostil(VehicleInfo veh)
        {
        }

        private void OnComplete()
        {
            // Both Car1 and the car it returns are null-checked before MissionFailed is detached
            // from the car's death event.
            if (Car1 != null)
            {
                VehicleInfo tempCar = Car1.GetCar();
                if (tempCar != null)
                {
                    tempCar.LifeControlVehicle.OnDeath -= MissionFailed;
                }
            }

            PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
            PlayerController.I.VehicleControl.OutVeh -= Kostil;
            PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
            m_Zed.LifeControl.OnDeath -= MissionFailed;
            if (m_Zed != null && m_Zed.gameObject != null)
            {
                // Zed's object is destroyed on every end of this mission, whether success or
                // failure.
                Destroy(m_Zed.gameObject);
            }
            ClearTarget();
            ShowTooltip(false);
        }

        public void Missioncomplete(bool sucsess)
        {
            IsMissionEnd = true;
            OnComplete();
            Destroy(this.gameObject);
        }

        public void OnSeatTarget(VehicleInfo veh)
        {
            SimpleWaypoint tempWaypoint = GetCurrentTarget();
            if (tempWaypoint != null)
            {
                tempWaypoint.Check(new GetInData(veh));
            }
        }

        void Update()
        {
            if (IsMissionEnd) return;
            if (m_CheckTimer.Tick())
            {
                SimpleWaypoint tempWaypoint = GetCurrentTarget();
                if (tempWaypoint != null)
                {
                    tempWaypoint.Check(playerDestination.Set(PlayerController.I.PlayerTarget.TF.position));
                }
                m_CheckTimer.SetTimerToMax();
            }

            if (zedCarCheck)
            {
                // Example: the player gets into a car while Zed is on foot, so noZed becomes true
                // and the tooltip asks to pick up Zed. Once Zed is also seated, noZed turns false
                // and the tooltip returns to reaching the truck. Because noZedTemp starts false,
                // no tooltip is written here until noZed first becomes true.
                noZed = Player.Info.GetCarControl.CharInVehicle && !m_Zed.GetCarControl.CharInVehicle;
                if (noZedTemp != noZed)
                {
                    noZedTemp = noZed;
                    if (noZed)
                    {
                        ShowTooltip(true, StaticData.RUL ? "Подбери Зеда!" :  "Pick up Zed!");
                    }
                    else
                        ShowTooltip(true, StaticData.RUL ? "Доберись до грузовика" : "Get to the truck");
                }

                if (zedMappedObject)
                {
                    // The object is shown while the player sits in a vehicle other than Zed's
                    // current one, and hidden otherwise, including when the player is on foot. The
                    // activeSelf checks avoid calling SetActive every frame.
                    if (Player.Info.GetCarControl.GetCurrentVehicle() != null && Player.Info.GetCarControl.GetCurrentVehicle() != m_Zed.GetCarControl.GetCurrentVehicle())
                    {
                        if (!zedMappedObject.activeSelf)
                            zedMappedObject.SetActive(true);
                    }
                    else
                        if (zedMappedObject.activeSelf)
                        zedMappedObject.SetActive(false);
                }
                    

            }
        }

        public void ZedCarCheck(bool value)
        {
            zedCarCheck = value;

            // Turning the check off hides the tooltip, guarded in case MissionTooltip.Instance no
            // longer exists.
            if (!value)
                if (MissionTooltip.Instance)
                    MissionTooltip.Instance.HideTooltip();
        }

        public void GoToZed_OnActivation()
        {
            ZedConfirmed();
            ShowTooltip(true, StaticData.RUL ? "Доберись до грузовика" : "Get to the truck");
        }

        void ZedConfirmed()
        {
            m_GetZed = true;
            MissionsDialogs.PlayDialog(2, 17);
            
            if (PlayerToZed != null)
                PlayerToZed();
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
            Destroy(m_Zed.gameObject);
            // Raised right after Zed's object is destroyed.
            if (PlayerMoveEndToCargo != null)
            PlayerMoveEndToCargo();
        }

        public void MakeZedImmortal(bool value)
        {
            m_Zed.GetComponent<Healther>().Immortal = value;
        }
    }
}
