/*
 * Runs a scripted mission through waypoint callbacks (OnActivation_* and Condition_*): reach the
 * m_Zed character, get a mask at the clothes shop, intercept Car1 and Car2, kill their guards,
 * take Car1 and drive it to the port. Start calls StartMission, which resolves m_Zed, arms it, and
 * hooks player, vehicle and death events. Update stops once IsMissionEnd is set; until then it
 * drives the guard fight, throttled destination checks, and the check that m_Zed rides along with
 * the player. Death of the player, m_Zed or either car raises OnMissionFaled, which ends in
 * Missioncomplete(false); every end unhooks handlers and destroys m_Zed and this object.
 * StaticMissionData loads a mission tree from a JSON resource and can append linear mission chains
 * to it and write it back to a file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PrilaVan
{
    public class HiJackMissionPrototype : IMission
    {
        #region VARS
        /// <summary>
        /// Static events raised at mission milestones, so a subscriber hears them from every
        /// instance; each raise is null-checked because none may be attached.
        /// </summary>
        public static event Action PlayerDriveToZed;
        public static event Action PlayerTakeZed;
        public static event Action PlayerInClothShop;
        public static event Action PlayerDriveToTracks;
        public static event Action PlayerSeatInTruck;
        public static event Action PlayerDriveToPort;
        public static event Action PlayerDriveInTriggerInPort;
        public static event Action MissionStart;
        public static event Action PlayerBuyMask;
        public static event Action PlayerDead;

        /// <summary>
        /// Tooltip text saved by GetLastMsg and restored by SetLastMsg; it stays null until the
        /// first save, and CheckZedInVeh skips restoring while it is null.
        /// </summary>
        private string lastMsg;

#pragma warning disable 649
        [SerializeField]
        private TriggerZone GoToZedTriggerZone;
#pragma warning restore 649

        /// <summary>
        /// Set from HaveMask in OnActivation_GoToZed; when false the shop purchase handlers are
        /// attached and GetMasked plays an extra dialog.
        /// </summary>
        private bool isHaveMask;
        /// <summary>
        /// Looked up in Start and may be null, so the places that attach or remove PlayerGoInShop
        /// check it first.
        /// </summary>
        private ControllerShopClothes csc;

#pragma warning disable 649
        /// <summary>
        /// Shown in Start, then toggled each frame in Update so it is active only while the player
        /// sits in a vehicle that m_Zed is not in.
        /// </summary>
        [SerializeField]
        private GameObject zedMappedObject;
#pragma warning restore 649

        /// <summary>
        /// Makes PlayerSeatInTruckAnalytics act only on its first call.
        /// </summary>
        private bool firstSeat;
        /// <summary>
        /// Set when the start dialog plays and exposed through Cup1.
        /// </summary>
        private bool cup1;
        private bool cup2;
        /// <summary>
        /// True once the player already owns a mask at OnActivation_GoToZed or buys one; read
        /// through CheckBuyCloth.
        /// </summary>
        private bool buyCloth;
        /// <summary>
        /// Enables CheckZedInVeh in Update from the GoToZed activation until the BlockRoad
        /// activation clears it.
        /// </summary>
        private bool zedCarCheck;

#pragma warning disable 649
        [SerializeField]
        private TriggerZone m_ForAnalyticsPort;

        [Header("ДЛЯ МАНИПУЛЯЦИЙ НАД ФУРГОНАМИ")]
        [SerializeField]
        [Space]
        private PrefabSpawnerForGetin[] carsSpawnsForManipulate;
#pragma warning restore 649

        /// <summary>
        /// Filled by GetCarsInfo as arrays parallel to carsSpawnsForManipulate; a slot stays null
        /// where its spawner or car is missing.
        /// </summary>
        private VehicleInfo[] carsForManipulateInfo;
        private IPassengers[] carsForManipulateInterfaces;
        private bool carsInitedBitch;

        /// <summary>
        /// Set by the end waypoint; after that, leaving Car1 no longer restores the target in
        /// OnOutTarget.
        /// </summary>
        private bool isEndTarget;
        private bool m_Stage3;
        private bool m_Stage2;
        /// <summary>
        /// m_Stage1 is set in StartMission and m_Stage2 in StopChase; waypoints read them through
        /// Stage1, Stage2 and Stage3.
        /// </summary>
        private bool m_Stage1;

        /// <summary>
        /// Guards still alive; reset to Security.Length in GoIncassatorOnActivate and decremented
        /// by each guard's death handler.
        /// </summary>
        private int SecurityCount;
        /// <summary>
        /// Once set, Update calls UpdateFight on every frame.
        /// </summary>
        private bool m_IsFight;

#pragma warning disable 649
        [SerializeField]
        private CharacterInfo[] Security;
        [SerializeField]
        private Transform EndPath;

        /// <summary>
        /// Car1 is the vehicle the player must be in for Condition_EndTarget; both cars are locked,
        /// made immortal and watched for death.
        /// </summary>
        [SerializeField]
        private PrefabSpawnerForGetin Car1;
        [SerializeField]
        private PrefabSpawnerForGetin Car2;

        /// <summary>
        /// When assigned, StartMission replaces m_Zed with the CharacterInfo of the object this
        /// spawner returns.
        /// </summary>
        [SerializeField]
        private IObjectForWaypoint m_ZedSpawner;
        [SerializeField]
        private CharacterInfo m_Zed;
        /// <summary>
        /// Activated all at once by ENABLE_KOSTYL.
        /// </summary>
        [SerializeField]
        private GameObject[] koooostyyyyl;
#pragma warning restore 649


        /// <summary>
        /// Last state seen by CheckZedInVeh: -1 before the first check, then 0 or 1.
        /// Condition_ZedNeedInVeh passes for -1 and 0.
        /// </summary>
        private int noZed = -1;

        /// <summary>
        /// One instance reused for every destination check; the value its Set call returns is what
        /// the waypoint receives.
        /// </summary>
        private DestinationData playerDestination = new DestinationData();
        #endregion
        #region WP
        /// <summary>
        /// Plays the block-road dialog, which also raises PlayerDriveToTracks, then shows the
        /// block-road tooltip.
        /// </summary>
        public void OnActivation_GoToFire()
        {
            BlockRoadDialog();
            TellMe_BlockRoad();
        }
        public void OnActivation_GetIn()
        {
            PlayerSeatInTruckAnalytics();
        }
        public void OnActivation_ClearStars()
        {
            TellMeGoToPort();
        }
        /// <summary>
        /// ShowTooltip with its default arguments hides the tooltip.
        /// </summary>
        public void OnActivation_EndTarget()
        {
            isEndTarget = true;
            ShowTooltip();
            if (PlayerDriveInTriggerInPort != null)
                PlayerDriveInTriggerInPort();
        }
        /// <summary>
        /// Passes only while the player's current vehicle is Car1.
        /// </summary>
        public bool Condition_EndTarget()
        {
            return CharInIncassator();
        }
        /// <summary>
        /// HaveMask also dresses the first mask the player owns, so a player who already has one is
        /// masked here and skips the shop. Otherwise the purchase handlers wait for the first mask
        /// bought.
        /// </summary>
        public void OnActivation_GoToZed()
        {
            zedCarCheck = true;
            PlayStartDialog();
            TellMe_ClothShop();
            
            isHaveMask = HaveMask();

            if (!isHaveMask)
            {
                House.ShopCloth.BuyEvent += BuyCloth;
                House.ShopCloth.BuyEvent += PlayerBuyMaskAnalytics;
                if (csc != null)
                    csc.Enter += PlayerGoInShop;
            }
            else
                buyCloth = true;
        }
        /// <summary>
        /// Guards are spawned and Car1's passenger hook is set first; then the player, and m_Zed if
        /// it rides along, are pulled out of the moving car and m_Zed is armed.
        /// </summary>
        public void OnActivation_BlockRoad()
        {
            zedCarCheck = false;
            GoIncassatorOnActivate();
            StopChase();
            StopCarAndGetOut();
            GiveZedGun();
            TellMe_KillSecurity();
        }

        /// <summary>
        /// m_Zed is masked before the objects are enabled; the cars are locked and watched for
        /// death three frames later, inside kostCorut.
        /// </summary>
        public void OnActivation_ClothShop()
        {
            GetMasked();
            ENABLE_KOSTYL();
            TellMe_GoToFire();
        }
        /// <summary>
        /// True while m_Zed is with the player or not yet checked (noZed -1 or 0); false only after
        /// CheckZedInVeh saw the player driving without m_Zed.
        /// </summary>
        public bool Condition_ZedNeedInVeh()
        {
            return noZed != 1;
        }
        #endregion
        #region TOOLTIPS
        /// <summary>
        /// With state false the tooltip is hidden whatever str holds.
        /// </summary>
        private void ShowTooltip(bool state = false, string str = null)
        {
            if (state)
                MissionTooltip.Instance.ShowTooltip(str);
            else
                MissionTooltip.Instance.HideTooltip();
        }
        private void TellMe_GoToZed()
        {
            ShowTooltip(true, StaticData.RUL ? "Доберись до Зеда!" : "Go to Z!");
        }
        private void TellMe_ClothShop()
        {
            ShowTooltip(true, StaticData.RUL ? "Доберись до магазина одежды!" : "Go to cloth shop!");
        }
        private void TellMe_ZedNeedInVeh()
        {
            ShowTooltip(true, StaticData.RUL ? "Подбери Зеда!" : "Pick up Z!");
        }
        private void TellMeRemoveStars()
        {
            ShowTooltip(true, StaticData.RUL ? "Уйди от полиции" : "Get away from the police");
        }
        private void TellMeGoToPort()
        {
            ShowTooltip(true, StaticData.RUL ? "Езжай в порт!" : "Go to port!");
        }
        private void TellMeGoToInCar()
        {
            ShowTooltip(true, StaticData.RUL ? "Садись в фургон!" : "Get in the car!");
        }
        private void TellMe_GoToFire()
        {
            ShowTooltip(true, StaticData.RUL ? "Перехвати фургоны!" : "Intercept cars!");
        }
        private void TellMe_BlockRoad()
        {
            ShowTooltip(true, StaticData.RUL ? "Заблокируй дорогу!" : "Block the road!");
        }
        private void TellMe_GetIn()
        {
            ShowTooltip(true, StaticData.RUL ? "Угони фургон!" : "Steal the van!");
        }
        private void TellMe_KillSecurity()
        {
            ShowTooltip(true, StaticData.RUL ? "Убей охрану!" : "Kill them!");
        }
        private void GetLastMsg()
        {
            lastMsg = MissionTooltip.Instance.GetMessage();
        }
        /// <summary>
        /// An empty or null saved message hides the tooltip.
        /// </summary>
        private void SetLastMsg()
        {
            ShowTooltip(!string.IsNullOrEmpty(lastMsg), lastMsg);
        }
        #endregion
        #region GENERIC
        /// <summary>
        /// StartMission runs before the shop controller lookup, so csc is still null during
        /// StartMission itself.
        /// </summary>
        void Start()
        {
            if (zedMappedObject)
                zedMappedObject.SetActive(true);
            StartMission();
            csc = ControllerEnterToBuilding.I.GetComponentInChildren<ControllerShopClothes>();
        }
        /// <summary>
        /// Removes the shop handlers whatever stage the mission reached, and hides the tooltip only
        /// while its instance still exists.
        /// </summary>
        void OnDisable()
        {
            House.ShopCloth.BuyEvent -= BuyCloth;
            House.ShopCloth.BuyEvent -= PlayerBuyMaskAnalytics;
            if (csc != null)
                csc.Enter -= PlayerGoInShop;
            if(MissionTooltip.Instance)
                MissionTooltip.Instance.HideTooltip();
        }
        #endregion
        #region METODS
        /// <summary>
        /// ZedSeatFirst removes itself on the first EndSeat, so PlayerTakeZed is raised only for
        /// m_Zed's first seating after this call.
        /// </summary>
        public void PlayStartDialog()
        {
            if(PlayerDriveToZed != null)
                PlayerDriveToZed();
            m_Zed.GetCarControl.EndSeat += ZedSeatFirst;
            MissionsDialogs.PlayDialog(2, 1, null, true);
            cup1 = true;
        }

        void ZedSeatFirst()
        {
            m_Zed.GetCarControl.EndSeat -= ZedSeatFirst;
            if (PlayerTakeZed != null)
                PlayerTakeZed();
        }

        /// <summary>
        /// Runs once, since it removes itself. Money below 5000 gets 5000 added: 1200 becomes 6200,
        /// while 5000 or more is left unchanged.
        /// </summary>
        private void PlayerGoInShop(int i)
        {
            csc.Enter -= PlayerGoInShop;
            if (PlayerController.I.ControlCurrency.Money < 5000)
                PlayerController.I.ControlCurrency.Money += 5000;
            KostylForTutorial.I.StartClothTutor();
            if (PlayerInClothShop != null)
                PlayerInClothShop();
        }
        /// <summary>
        /// Ignores purchases other than masks and removes itself after the first mask bought.
        /// </summary>
        private void PlayerBuyMaskAnalytics(ClothesSubTypes type)
        {
            if (type == ClothesSubTypes.MASKS)
            {
                House.ShopCloth.BuyEvent -= PlayerBuyMaskAnalytics;
                if (PlayerBuyMask != null)
                    PlayerBuyMask();
            }
        }

        /// <summary>
        /// The handler is removed before it is added, so the port trigger never holds it twice.
        /// </summary>
        public void PlayerSeatInTruckAnalytics()
        {
            if (firstSeat) return;
            firstSeat = true;
            if (PlayerSeatInTruck != null)
                PlayerSeatInTruck();
            m_ForAnalyticsPort.Enter -= AnalyticsEnterTriggerPort;
            m_ForAnalyticsPort.Enter += AnalyticsEnterTriggerPort;
        }
        
        /// <summary>
        /// Removes JasonD only when NeedDeleteMask finds every item of clothes set 1 owned.
        /// </summary>
        void DeleteMask()
        {
            if (NeedDeleteMask())
                Player.Info.Inventory.Clothes.RemoveClothes(ClothKinds.JasonD);
        }
        /// <summary>
        /// False at the first item of clothes set 1 the player lacks; an empty set returns true.
        /// </summary>
        bool NeedDeleteMask()
        {
            ClothInfo[] items = StaticDataObjects.Clothes.GetData(1).Items;
            for (int i = 0; i < items.Length; i++)
                if (!Player.Info.Inventory.Clothes.GetClothStatus((ClothKinds)items[i].ID))
                    return false;
            return true;
        }
        /// <summary>
        /// Dresses the first owned item of clothes set 1, in list order, and stops there; an empty
        /// set or no owned item returns false.
        /// </summary>
        bool HaveMask()
        {
            ClothInfo[] items = StaticDataObjects.Clothes.GetData(1).Items;
            for (int i = 0; i < items.Length; i++)
                if (Player.Info.Inventory.Clothes.GetClothStatus((ClothKinds)items[i].ID))
                {
                    Player.Info.Inventory.Clothes.Dress((ClothKinds)items[i].ID, true);
                    return true;
                }
            return false;
        }
        /// <summary>
        /// Undresses every item of clothes set 1 that is currently worn, not only the one HaveMask
        /// dressed.
        /// </summary>
        void TakeOffMask()
        {
            ClothInfo[] items = StaticDataObjects.Clothes.GetData(1).Items;
            for (int i = 0; i < items.Length; i++)
                if (Player.Info.Inventory.Clothes.GetClothDressStatus((ClothKinds)items[i].ID))
                    Player.Info.Inventory.Clothes.Dress((ClothKinds)items[i].ID, false);
        }

        /// <summary>
        /// OnMissionFaled is raised first; through the handler added in StartMission it ends the
        /// mission with Missioncomplete(false), and the mask is taken off afterwards.
        /// </summary>
        void MissionFailed(GameObject obj)
        {
            OnMissionFaled(obj);
            TakeOffMask();
        }
        /// <summary>
        /// m_Zed must be resolved from m_ZedSpawner before its death event is hooked and its
        /// inventory is armed below.
        /// </summary>
        public void StartMission()
        {
            if (MissionStart != null)
                MissionStart();
            base.StartMission();
            if (m_ZedSpawner != null)
                m_Zed = m_ZedSpawner.Get().GetComponent<CharacterInfo>();
            PlayerController.I.VehicleControl.InVeh += OnSeatTarget;
            PlayerController.I.VehicleControl.OutVeh += OnOutTarget;
            this.OnCompleteMission += Missioncomplete;
            this.OnMissionFaled += (GameObject o) => { Missioncomplete(false); };
            // Player death both fails the mission and raises PlayerDead once through
            // PlayerDeadAnalytics.
            PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
            PlayerController.I.ControlHealth.Healther.OnDeath += PlayerDeadAnalytics;
            m_Zed.LifeControl.OnDeath += MissionFailed;
            IsMissionEnd = false;
            m_Stage1 = true;

            CharacterInventory zedInv = m_Zed.GetComponent<CharacterInventory>();
            // m_Zed is given M_2004 as its current weapon, with limited ammo turned off and skin
            // 0; nothing is armed when it has no CharacterInventory.
            if (zedInv != null)
            {
                zedInv.Weapons.AddWeapon(WeaponsKinds.M_2004);
                zedInv.Weapons.SetCurrentWeapon(WeaponsKinds.M_2004);
                zedInv.Weapons.SetLimitedAmmo(WeaponsKinds.M_2004, false);
                zedInv.Weapons.CurrentWeapon.SkinID = 0;
            }

            TellMe_GoToZed();
        }
        /// <summary>
        /// Removes itself, so PlayerDead is raised once per subscription.
        /// </summary>
        void PlayerDeadAnalytics(GameObject go)
        {
            PlayerController.I.ControlHealth.Healther.OnDeath -= PlayerDeadAnalytics;
            if (PlayerDead != null)
                PlayerDead();
        }

        public bool Cup1()
        {
            return cup1;
        }

        public bool Cup2()
        {
            return cup2;
        }

        /// <summary>
        /// m_Zed always gets JasonD added and dressed; the dialog plays only if the player had no
        /// mask at OnActivation_GoToZed.
        /// </summary>
        public void GetMasked()
        {
            m_Zed.Inventory.Clothes.AddAndDress(ClothKinds.JasonD);
            if (!isHaveMask)
                MissionsDialogs.PlayDialog(2, 2, null, true);
        }

        public void StopChase()
        {
            m_Stage2 = true;
        }

        public void BlockRoadDialog()
        {
            MissionsDialogs.PlayDialog(2, 3, null, true);
            if (PlayerDriveToTracks != null)
                PlayerDriveToTracks();
        }

        public void BlockMissionCars()
        {
            BlockCars(true);
        }

        /// <summary>
        /// Each guard is activated, given a G_17 and set to hunt the player; each death handler
        /// counts down. With three guards the counts go 2, 1 (dialog 4 plays), then 0 (dialog 5,
        /// cars unlocked, steal tooltip). With a single guard the count goes straight from 1 to 0,
        /// so dialog 4 never plays.
        /// </summary>
        public void GoIncassatorOnActivate()
        {
            SecurityCount = Security.Length;
            CarsSubscribe(SET_3_STARS_AND_UNSUBSCRIBE);
            for (int i = 0; i < Security.Length; i++)
            {
                Security[i].gameObject.SetActive(true);
                Security[i].AI.SetTarget(Player.Info.TF);
                Security[i].AI.HuntTarget = true;
                Tutorial.CharacterHelper.GiveCharacterWeapon(Security[i].gameObject, WeaponsKinds.G_17, 3);
                Security[i].LifeControl.OnDeath += (GameObject o) => 
                {
                    SecurityCount--;
                    if (SecurityCount == 1)
                        MissionsDialogs.PlayDialog(2, 4, null, false);
                    if (SecurityCount <= 0)
                    {
                        MissionsDialogs.PlayDialog(2, 5, null, false);

                        BlockCars(false);
                        TellMe_GetIn();
                    }
                };
            }
            m_IsFight = true;
        }

        private void WatchHPCar()
        {
        }

        public bool CheckBuyCloth()
        {
            return buyCloth;
        }

        /// <summary>
        /// Sets buyCloth on the first mask purchase and removes itself; other clothes are ignored.
        /// </summary>
        private void BuyCloth(ClothesSubTypes type)
        {
            if (type == ClothesSubTypes.MASKS)
            {
                House.ShopCloth.BuyEvent -= BuyCloth;
                buyCloth = true;
            }
        }

        public void ZedCarCheck(bool value)
        {
            
        }

        /// <summary>
        /// Raises PlayerDriveToPort on the first entry into the port trigger only, since it removes
        /// itself.
        /// </summary>
        private void AnalyticsEnterTriggerPort()
        {
            m_ForAnalyticsPort.Enter -= AnalyticsEnterTriggerPort;
            if (PlayerDriveToPort != null)
                PlayerDriveToPort();
        }
        #endregion
        #region SERVICE
        /// <summary>
        /// A null or empty spawner array yields an empty info array and leaves the interface array
        /// as it was; carsInitedBitch is set in both branches.
        /// </summary>
        void GetCarsInfo()
        {
            if (carsSpawnsForManipulate != null && carsSpawnsForManipulate.Length > 0)
            {
                carsForManipulateInfo = new CarInfo[carsSpawnsForManipulate.Length];
                carsForManipulateInterfaces = new IPassengers[carsSpawnsForManipulate.Length];
                for (int i = 0; i < carsSpawnsForManipulate.Length; i++)
                {
                    if (carsSpawnsForManipulate[i])
                    {
                        carsForManipulateInfo[i] = carsSpawnsForManipulate[i].GetCar();
                        if (carsForManipulateInfo[i])
                            carsForManipulateInterfaces[i] = carsForManipulateInfo[i].GetComponent<IPassengers>();
                    }
                }
            }
            else
                carsForManipulateInfo = new CarInfo[0];
            carsInitedBitch = true;
        }
        #endregion
        #region SERVICE
        /// <summary>
        /// True makes both cars immortal and locks their seats; false undoes both. kostCorut locks
        /// them and the last guard's death unlocks them.
        /// </summary>
        void BlockCars(bool state)
        {
            Car1.GetCar().GetComponent<CarLife>().Immortal = state;
            Car2.GetCar().GetComponent<CarLife>().Immortal = state;
            Car1.GetCar().DetailsVehicle.BlockSeat = state;
            Car2.GetCar().DetailsVehicle.BlockSeat = state;
        }

        /// <summary>
        /// Only Car1 is hooked; passengers entering Car2 are not reported.
        /// </summary>
        void CarsSubscribe(Action<GameObject, GameObject> action)
        {
            Car1.GetCar().GetComponent<IPassengers>().OnAddPassenger += action;
        }
        void CarsUnsubscribe(Action<GameObject, GameObject> action)
        {
            Car1.GetCar().GetComponent<IPassengers>().OnAddPassenger -= action;
        }

        /// <summary>
        /// Ignores passengers other than the player. The player's first entry into Car1 sets the
        /// police stars to 3 and unhooks this handler.
        /// </summary>
        void SET_3_STARS_AND_UNSUBSCRIBE(GameObject passanger, GameObject car)
        {
            if (passanger == Player.Info.GO)
            {
                ControllerMiscPolice.I.Stars = 3;
                CarsUnsubscribe(SET_3_STARS_AND_UNSUBSCRIBE);
                TellMeRemoveStars();
                WatchHPCar();
            }
        }

        /// <summary>
        /// True once the police stars reach 0 or below.
        /// </summary>
        public bool CheckStars()
        {
            return ControllerMiscPolice.I.Stars <= 0;
        }

        public bool CharInIncassator()
        {
            return PlayerController.I.PlayerTarget.GetCarControl.GetCurrentVehicle() == Car1.GetCar();
        }

        public void ZedSayGotoCrane()
        {
            MissionsDialogs.PlayDialog(2, 7, null, true);
        }

        /// <summary>
        /// Moves the player's controlled object to a fixed world position.
        /// </summary>
        public void TempTeleportPlayer()
        {
            Player.CurrentObjectPlayerControl.position = new Vector3(-400, 20, 860);
        }

        /// <summary>
        /// Unhooks the car, player-death and vehicle handlers and destroys m_Zed's object when it
        /// still exists.
        /// </summary>
        void OnComplete()
        {
            ClearTarget();
            
            if (Car1.GetCar() != null)
                Car1.GetCar().LifeControlVehicle.OnDeath -= MissionFailed;
            if (Car2.GetCar() != null)
                Car2.GetCar().LifeControlVehicle.OnDeath -= MissionFailed;
            PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
            PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
            PlayerController.I.VehicleControl.OutVeh -= OnOutTarget;
            if (m_Zed != null && m_Zed.GO != null)
                Destroy(m_Zed.GO);
            if (MissionTooltip.Instance)
                MissionTooltip.Instance.HideTooltip();
        }

        /// <summary>
        /// IsMissionEnd is set first so Update stops on the following frames; this object is then
        /// destroyed.
        /// </summary>
        public void Missioncomplete(bool sucsess)
        {
            IsMissionEnd = true;
            OnComplete();
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Forwards every vehicle entry, wrapped in GetInData, to whichever waypoint is current.
        /// </summary>
        public void OnSeatTarget(VehicleInfo veh)
        {
            SimpleWaypoint cur = GetCurrentTarget();
            if (cur != null)
            {
                cur.Check(new GetInData(veh));
            }
        }

        /// <summary>
        /// Before the end target, leaving Car1 brings back the important target and tells the
        /// player to get back in; leaving other vehicles does nothing.
        /// </summary>
        private void OnOutTarget(VehicleInfo veh)
        {
            if (!isEndTarget && veh == Car1.GetCar())
            {
                ReturnImportantTarget();
                TellMeGoToInCar();
            }
        }

        public bool Stage1()
        {
            return m_Stage1;
        }

        public bool Stage2()
        {
            return m_Stage2;
        }

        public bool Stage3()
        {
            return m_Stage3;
        }
        /// <summary>
        /// Always false.
        /// </summary>
        public bool Stage4()
        {
            return false;
        }

        /// <summary>
        /// Living guards are pointed at the player and set to attack on every frame; dead guards
        /// have their AI target cleared.
        /// </summary>
        void UpdateFight()
        {
            for (int i = 0; i < Security.Length; i++)
            {
                if (Security[i].LifeControl.isLived)
                {
                    Security[i].CombatControl.Target = Player.Info.TF;
                    Security[i].CombatControl.InputData.Attack = 1;
                }
                else
                    Security[i].AI.SetTarget(null);
            }
        }

        /// <summary>
        /// m_CheckTimer throttles the check; after each check it is reset to its maximum, so the
        /// player's position reaches the current waypoint only when the timer ticks through.
        /// </summary>
        void UpdateDestination()
        {
            if (m_CheckTimer.Tick())
            {
                SimpleWaypoint cur = GetCurrentTarget();
                if (cur != null)
                {
                    cur.Check(playerDestination.Set(Player.CurrentObjectPlayerControl.position));
                }
                m_CheckTimer.SetTimerToMax();
            }
        }

        /// <summary>
        /// State 1 means the player is in a vehicle and Zed is not in any vehicle. Because noZed
        /// starts at -1, the first call always acts. Going to 1 saves the current tooltip and shows
        /// "pick up Z". Going back restores the saved tooltip; before any save the tooltip stays.
        /// </summary>
        void CheckZedInVeh()
        {
            int state;
            if (Player.Info.GetCarControl.CharInVehicle && !m_Zed.GetCarControl.CharInVehicle)
                state = 1;
            else
                state = 0;
            if (state != noZed)
            {
                noZed = state;
                if (noZed == 1)
                {
                    ReturnImportantTarget();
                    GetLastMsg();
                    TellMe_ZedNeedInVeh();
                }
                else if (lastMsg != null)
                    SetLastMsg();
            }
        }

        /// <summary>
        /// Nothing runs once the mission has ended.
        /// </summary>
        void Update()
        {
            if (IsMissionEnd) return;
            if (m_IsFight)
                UpdateFight();
            UpdateDestination();
            if (zedCarCheck)
                CheckZedInVeh();
            if (zedMappedObject)
            {
                // Hidden when the player is on foot or shares a vehicle with m_Zed; shown when the
                // player drives any other vehicle.
                if (Player.Info.GetCarControl.GetCurrentVehicle() != null && Player.Info.GetCarControl.GetCurrentVehicle() != m_Zed.GetCarControl.GetCurrentVehicle())
                {
                    if (!zedMappedObject.activeSelf)
                        zedMappedObject.SetActive(true);
                }
                else
                {
                    if (zedMappedObject.activeSelf)
                        zedMappedObject.SetActive(false);
                }
            }
        }
        #endregion
        #region GAMEPLAY 
        /// <summary>
        /// Zeroes the player's car velocity before anyone gets out; m_Zed leaves only when it
        /// shares the player's car. Nothing happens when the player is on foot.
        /// </summary>
        public void StopCarAndGetOut()
        {
            VehicleInfo plCar = Player.Info.GetCarControl.GetCurrentVehicle();
            VehicleInfo zedCar = m_Zed.GetCarControl.GetCurrentVehicle();
            if (plCar != null)
            {
                plCar.GetComponent<Rigidbody>().velocity = Vector3.zero;

                if(plCar == zedCar)
                    m_Zed.GetCarControl.GetOutOfVehicle();
                Player.Info.GetCarControl.GetOutOfVehicle();
            }
        }
        public void GiveZedGun()
        {
            Tutorial.CharacterHelper.GiveCharacterWeapon(m_Zed.gameObject, WeaponsKinds.M_2004_Collim_Muff, 0);
        }

        /// <summary>
        /// Enables every object in the array, then starts kostCorut.
        /// </summary>
        public void ENABLE_KOSTYL()
        {
            for (int i = 0; i < koooostyyyyl.Length; i++)
                koooostyyyyl[i].SetActive(true);
            StartCoroutine(kostCorut());
        }

        /// <summary>
        /// Each yield of null waits one frame, so the car death hooks and locking happen three
        /// frames after the objects were enabled.
        /// </summary>
        IEnumerator kostCorut()
        {
            yield return null;
            yield return null;
            yield return null;
            Car1.GetCar().LifeControlVehicle.OnDeath += MissionFailed;
            Car2.GetCar().LifeControlVehicle.OnDeath += MissionFailed;
            BlockMissionCars();
        }
        #endregion
    }
}

/// <summary>
/// Static constructor loads the mission tree on first use of the class; MainMissionsOpen stays null
/// until ExampleTempSerializeData creates it.
/// </summary>
public static class StaticMissionData
{
    /// <summary>
    /// Ends in a slash, so Get("X") loads Missions/MissionPrefabs/X.
    /// </summary>
    const string PrefabsPath = "Missions/MissionPrefabs" + "/";
    const string MainMissionTreePath = "Missions/MissionTree";
    const string MainMissionListPath = "Missions/MissionList";

    /// <summary>
    /// In each of these types Count sits beside an array; TempSerializeData sets it to that array's
    /// length.
    /// </summary>
    [Serializable]
    public class BindMissionInfo
    {
        public MissionInfo Core;
        public MissionInfo[] Binders;
        public int Count;
    }
    [Serializable]
    public class TableTreeMission
    {
        public BindMissionInfo[] Table;
        public int Count;
    }
    /// <summary>
    /// Links part IDs, not MissionInfo objects: Core is a part and Binders lists the parts that
    /// follow it.
    /// </summary>
    [Serializable]
    public class BindMissionParts
    {
        public int Core;
        public int[] Binders;
        public int Count;
    }
    public static TableTreeMission MainTreeMissions;
    public static List<MissionInfo> MainMissionsOpen;
    public static bool EndMissions;
    public static MissionInfo[] CurrentMission;

    /// <summary>
    /// The text asset must exist at MainMissionTreePath; CurrentMission starts empty rather than
    /// null.
    /// </summary>
    static StaticMissionData()
    {
        TextAsset ta = Resources.Load<TextAsset>(MainMissionTreePath);
        MainTreeMissions = JsonUtility.FromJson<TableTreeMission>(ta.text);
        CurrentMission = new MissionInfo[0];
    }

    /// <summary>
    /// Returns null when nothing is found or the asset is not a GameObject, because of the as cast.
    /// </summary>
    public static GameObject Get(string path)
    {
        return Resources.Load(PrefabsPath + path) as GameObject;
    }

    /// <summary>
    /// Reports the parse error and always returns true.
    /// </summary>
    static bool SendError()
    {
        EditorDebugError.AnyError(typeof(StaticMissionData), "Bad parse Missions/MissionTree", true);
        return true;
    }

    /// <summary>
    /// paths[0] is the mission path and paths[i + 1] is the path of part i, so paths needs exactly
    /// one more entry than partIds. MainMissionsOpen must already exist.
    /// </summary>
    static void TempSerializeData(int id, int[] partIds, string[] paths)
    {
        if (paths.Length == 0 || partIds.Length == 0 || paths.Length - 1 != partIds.Length)
        {
            Debug.LogError(typeof(StaticMissionData) + " error: paths.Length or partIds.Length is null or they not equal");
            return;
        }
        MissionInfo miss = new MissionInfo();
        miss.ClearForNewVersion = true;
        //MissionData
        miss.Data = new MissionData();
        miss.Data.CountParts = partIds.Length;
        miss.Data.ID = id;
        miss.Data.InnerPath = paths[0];
        miss.Data.Parts = new MissionPartData[miss.Data.CountParts];
        // Example: ids {0, 1, 2} with four paths make three parts; the tree links 0 to 1 and 1 to
        // 2, and part 2 gets no binders.
        for (int i = 0; i < miss.Data.CountParts; i++)
            miss.Data.Parts[i] = new MissionPartData() { ID = partIds[i], InnerPath = paths[i + 1] };

        //bind missions
        miss.TreeParts = new BindMissionParts[miss.Data.CountParts];
        for (int i = 0; i < miss.Data.CountParts - 1; i++)
            miss.TreeParts[i] = new BindMissionParts() { Core = partIds[i], Count = 1, Binders = new int[] { partIds[i + 1] } };
        miss.TreeParts[miss.Data.CountParts - 1] = new BindMissionParts() { Core = partIds[miss.Data.CountParts - 1], Count = 0, Binders = new int[] { } };

        MainMissionsOpen.Add(miss);

        // The table array is copied to a list to append the new entry, then converted back, and
        // Count is kept equal to its length.
        List<BindMissionInfo> list = new List<BindMissionInfo>(MainTreeMissions.Table);
        list.Add(new BindMissionInfo() { Core = miss, Binders = new MissionInfo[] { }, Count = 0 });
        MainTreeMissions.Table = list.ToArray();
        MainTreeMissions.Count = MainTreeMissions.Table.Length;
        // FileMode.Create overwrites the file, so each call writes the whole current table.
        using(FileStream sr = new FileStream(Application.dataPath + "/GameResources/newstuff/Resources/Missions/MissionTree.txt", FileMode.Create))
        {
            string json = JsonUtility.ToJson(MainTreeMissions);
            byte[] m = DataParser.StringToMassByte(ref json);
            sr.Write(m, 0, m.Length);
        }
    }
    /// <summary>
    /// Resets both collections first, so the written file holds only these two missions; the second
    /// call rewrites the file with both.
    /// </summary>
    static void ExampleTempSerializeData()
    {
        MainMissionsOpen = new List<MissionInfo>();
        MainTreeMissions = new TableTreeMission();
        MainTreeMissions.Table = new BindMissionInfo[] { };

        string[] paths;
        paths = new string[] { "Tutorial/MissionTutorialMain", "Tutorial/MissionTutorialPart1", "Tutorial/MissionTutorialPart2", "Tutorial/MissionTutorialPart3" };
        TempSerializeData(0, new int[] { 0, 1, 2 }, paths);
        paths = new string[] { "Mission2/Mission2Main", "Mission2/Mission2Part1", "Mission2/Mission2Part2", "Mission2/Mission2Part3" };
        TempSerializeData(1, new int[] { 0, 1, 2 }, paths);
    }
}
