/*
 * Runs a mission step in which the player gets a vehicle, reaches Zed, optionally buys a rifle at
 * the weapon shop, and heads to Tommy. StartMission wires player and Zed vehicle and death events
 * into the IMission completion and failure events, and both lead to Missioncomplete. Waypoint
 * progress comes from OnSeatTarget on vehicle entry and from Update, which checks the player's
 * position on a timer. The static events announce milestones to listeners.
 */
using System;
using UnityEngine;

namespace PrilaVan
{
    public class Mission2_1 : IMission
    {
        public static event Action PlayerDriveZed;
        public static event Action PlayerEnterShop;
        public static event Action PlayerBuyGun;
        public static event Action PlayerSeatCarBeforeTommy;


        private ControllerShopWeapons controllerShopWeapons;
        /// <summary>
        /// When assigned, the spawner's object replaces the serialized m_Zed at StartMission.
        /// </summary>
        [SerializeField] private IObjectForWaypoint m_ZedSpawner;
		[SerializeField] private CharacterInfo m_Zed;

        private DestinationData playerDestination = new DestinationData();

        /// <summary>
        /// True once the player is known to have enough rifle ammo, either at start (120 or more)
        /// or after buying a rifle; read through ConditionBuyShotgun.
        /// </summary>
        private bool m_BuyShotgun = false;

        void Start()
        {
            // IsMissionEnd stays true until StartMission finishes wiring events, so Update does no
            // waypoint checks before then.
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

        private void MissionFailed(GameObject obj)
        {
            OnMissionFaled(obj);
        }

        public void StartMission()
        {
            base.StartMission();

            if (m_ZedSpawner != null)
            {
                m_Zed = m_ZedSpawner.Get().GetComponent<CharacterInfo>();
            }

            // Any vehicle the player enters is reported to the current waypoint as GetInData.
            PlayerController.I.VehicleControl.InVeh += OnSeatTarget;
			// Zed entering a vehicle fires GetCarControl_InVehicle once, because the handler
			// unsubscribes itself.
			m_Zed.GetCarControl.InVehicle += GetCarControl_InVehicle;

            OnCompleteMission += Missioncomplete;
            // Failure goes into the same Missioncomplete path with success false; Missioncomplete
            // ignores the flag, so cleanup is identical either way.
            OnMissionFaled += o => Missioncomplete(false);

            PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
            // Death of either the player or Zed fails the mission.
            m_Zed.LifeControl.OnDeath += MissionFailed;

            IsMissionEnd = false;

            // With 120 or more rifle ammo the shop branch is skipped: no buy or shop-entry
            // handlers are attached and controllerShopWeapons stays null, which OnComplete checks
            // for.
            m_BuyShotgun = Tutorial.CharacterHelper.CheckAmmoMoreThan(WeaponsSubTypes.RIFLE, 120);
            if (!m_BuyShotgun)
            {
                House.ShopWeapon.BuyEvent += OnBuyGun;
                controllerShopWeapons = ControllerEnterToBuilding.I.GetComponentInChildren<ControllerShopWeapons>();
                controllerShopWeapons.Enter += EnterInShop;
            }

            ShowTooltip(true, StaticData.RUL ? "Добудь транспорт и едь к Зэду" : "Obtain vehicle and go to Z");
        }

		private void GetCarControl_InVehicle (VehicleInfo obj)
		{
			// false here only re-enables the car UI and raises no event.
			StopCar(false);
			m_Zed.GetCarControl.InVehicle -= GetCarControl_InVehicle;
            PlayDialog1();
		}

        public bool ConditionBuyShotgun()
        {
            return m_BuyShotgun;
        }

        private void OnBuyGun(WeaponsSubTypes type, WeaponsKinds kind)
        {
            // Only rifle purchases count; other buys leave the handler attached.
            if (type == WeaponsSubTypes.RIFLE)
            {
                House.ShopWeapon.BuyEvent -= OnBuyGun;
                m_BuyShotgun = true;

                if (PlayerBuyGun != null) PlayerBuyGun();
            }
        }

        private void EnterInShop(int id)
        {
            // Tops the player up so a rifle is affordable: 1200 becomes 4200, while 3000 or more
            // is left as is.
            if (PlayerController.I.ControlCurrency.Money < 3000)
            {
                PlayerController.I.ControlCurrency.Money += 3000;
            }
            // Runs once; later shop entries do nothing here.
            controllerShopWeapons.Enter -= EnterInShop;
            KostylForTutorial.I.StartWeaponRifleTutor();

            if (PlayerEnterShop != null) PlayerEnterShop();
        }

        private void OnComplete() //Mission2_1
        {
            House.ShopWeapon.BuyEvent -= OnBuyGun;
            if (controllerShopWeapons != null)
            {
                controllerShopWeapons.Enter -= EnterInShop;
            }
            ShowTooltip(false);
            ClearTarget();
            PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
            PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
			// Zed's object is destroyed along with the mission.
			if (m_Zed != null && m_Zed.GO != null) Destroy(m_Zed.GO);
        }

        public void Missioncomplete(bool success)
        {
            IsMissionEnd = true;
            OnComplete();
            // Destroying this object also ends Update for the mission.
            if (gameObject != null) Destroy(gameObject);
        }

        #region Event Action Item
        public void OnSeatTarget(VehicleInfo veh)
        {
            SimpleWaypoint target = GetCurrentTarget();
            if (target != null)
            {
                target.Check(new GetInData(veh));
            }
        }
        #endregion

        #region TutorCharacter
        public void PlayDialog1()
        {
            MissionsDialogs.PlayDialog(1, 1, null);
        }

        public void PlayTooltipWithZ()
        {
            ShowTooltip(true, StaticData.RUL ? "Доберись до магазина оружия" : "Go to weapon shop");
        }

        public void PlayTooltipWithZ2()
        {
            ShowTooltip(true, StaticData.RUL ? "Доберись до Томми" : "Go to Tommy");
        }

        public void OffToolTip()
        {
            ShowTooltip();
        }

        /// <summary>
        /// true halts the player's current vehicle through GtaStyleCarController.FullStop, hides
        /// the car UI and raises PlayerDriveZed; false only shows the car UI. PlayerDriveZed is
        /// raised for true even when there is no vehicle to stop.
        /// </summary>
        public void StopCar(bool state)
        {
            if (state)
            {
                VehicleInfo veh = PlayerController.I.PlayerTarget.GetCarControl.GetCurrentVehicle();
                if (veh != null)
                {
                    GtaStyleCarController gta = veh.GetComponent<GtaStyleCarController>();
                    if (gta != null)
                    {
                        UIGamePanel.I.CarUI(false);
                        gta.FullStop();
                    }
                }
            }
            else
            {
                UIGamePanel.I.CarUI(true);
            }
            

            if (state && PlayerDriveZed != null) PlayerDriveZed();
        }
        #endregion

        private void Update()
        {
            if (IsMissionEnd)return;

            // Waypoint checks run only when the timer elapses, after which the timer is reset to
            // its maximum, so the position is checked at that interval rather than every frame.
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
