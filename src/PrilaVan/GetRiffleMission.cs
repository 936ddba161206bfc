/*
 * Runs the step where the player must own a sniper rifle. Start records the result of
 * CharacterHelper.CheckAmmoMoreThan for sniper weapons with 50. If that is false, it shows a buy
 * prompt and waits for a sniper purchase from ShopWeapon, which sets the flag read by
 * CheckBuyWeapon and raises BuyWeapon. Update and OnSeatTarget feed the player's position and
 * vehicle entries to the current waypoint.
 */
using System;
using UnityEngine;
using Tutorial;
using Weapons;
using House;

namespace PrilaVan
{
    public class GetRiffleMission : IMission
    {
        public static event System.Action BuyWeapon;

        private bool buyWeapon;

        DestinationData playerDestination = new DestinationData();

        void Start()
        {
            IsMissionEnd = true;
            // Must be computed before StartMission, which reads it to decide whether to show the
            // buy tooltip.
            buyWeapon = CharacterHelper.CheckAmmoMoreThan(WeaponsSubTypes.SNIPER, 50);
            StartMission();

            if (!buyWeapon)
                ShopWeapon.BuyEvent += InnerBuyWeapon;
        }


        public void StartMission()
        {
            base.StartMission();      
            PlayerController.I.VehicleControl.InVeh += OnSeatTarget;
            OnCompleteMission += Missioncomplete;
            OnMissionFaled += (o) => Missioncomplete(false);
            PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
            if(!buyWeapon)
                ShowTooltip(true, StaticData.RUL ? "Купи снайперскую винтовку" : "Buy Sniper Riffle!");
            IsMissionEnd = false;

        }

        void MissionFailed(GameObject obj)
        {
            OnMissionFaled(obj);
        }

        void ShowTooltip(bool state = false, string str = null)
        {
            if (state) MissionTooltip.Instance.ShowTooltip(str);
            else MissionTooltip.Instance.HideTooltip();

        }

        public bool CheckBuyWeapon()
        {
            return buyWeapon;
        }

        void InnerBuyWeapon(WeaponsSubTypes type, WeaponsKinds kind)
        {
            if (type == WeaponsSubTypes.SNIPER)
            {
                // One-shot: purchases of other subtypes are ignored, and the handler detaches
                // itself on the first sniper purchase.
                ShopWeapon.BuyEvent -= InnerBuyWeapon;
                buyWeapon = true;
                if (BuyWeapon != null) BuyWeapon();
            }
        }

        private void OnComplete()
        {                 
            PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
            PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
            ClearTarget();
            ShowTooltip(false);
        }

        public void Missioncomplete(bool sucsess)
        {
            // The success flag is not read, so both outcomes take the same teardown.
            IsMissionEnd = true;
            OnComplete();
            Destroy(this.gameObject);
        }

        public void OnSeatTarget(VehicleInfo veh)
        {
            SimpleWaypoint tempWaypoint = GetCurrentTarget();
            if (tempWaypoint != null)
            {
                // Vehicle entries reach the current waypoint as GetInData rather than as a
                // position.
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
                    // Uses PlayerController.I.PlayerTarget's position, checked only when
                    // m_CheckTimer ticks.
                    tempWaypoint.Check(playerDestination.Set(PlayerController.I.PlayerTarget.TF.position));
                }
                m_CheckTimer.SetTimerToMax();
            }
        }

        public void GoToZedTooltip()
        {
        }

    }
}
