/*
 * Scripts a mission in stages. The player first needs a shotgun, then reaches Z, then is placed
 * inside the electronics shop to shoot a set of objects, and finally leaves through an exit zone.
 * Start decides whether a shotgun purchase is still needed, and StartMission wires up the failure,
 * completion, vehicle and object-death handlers. Update polls the current waypoint with the
 * player's position on a timer. Static events announce each stage, and the bool methods expose the
 * stage flags to callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrilaVan;
using UnityEngine;
using Tutorial;
using UnityEngine.Events;

namespace PrilaVan
{
    public class ElectroMission : IMission
    {
        public static event Action BuyWeapon;
        public static event Action PlayerToElectronic;
        
        public static event Action NeedDestroyElectronic;
        public static event Action PlayerExitToElectro;
        public static event Action CutsceneAfterExitToElectro;
        public static event Action PlayerToWeaponShop;
        
        public static event Action ZedTalking;
        public static event Action PlayerDestroyMoreCountTech;
        
        [SerializeField] CharacterInfo m_Zed;
        [SerializeField] Transform m_TeleportIfFalse;
        [SerializeField] Transform m_TeleportIfTrue;
        [SerializeField] Transform m_TeleportIfTrueZed;
        [SerializeField] CarLife[] m_Objects;
        [SerializeField] GameObject LightIn;
        
        /// <summary>
        /// Serves both as the ammo threshold that counts as already owning a shotgun and as the
        /// amount added when entering the shop.
        /// </summary>
        const int countForShotGun = 14;
        private bool speakAtZes = false;

        bool[] testTPS = new bool[3];

        private bool m_technoIsDestroyed = false;
        private int m_SavedObjectCount;
        private bool playSignaling;
        private int asiNumber;
        private MasterTimer mtZed;
        private bool m_BuyShotgun;
        private ControllerShopWeapons controllerShopWeapons;
        private IBotMission oldIBM;
        private bool m_IsEnterInShop;
        private bool m_Stage1;
        private MissionAI mAI;

        [SerializeField] GameObject playerExitZone;
        [SerializeField] AudioClip signaling;

        [SerializeField] GameObject m_Shop;

        [SerializeField] private int m_ObjectCount = 15;

        DestinationData playerDestination = new DestinationData();

        void Msg_BuyShotGun()
        {
            ShowTooltip(true, StaticData.RUL ? "Доберись до магазина оружия" : "Go to weapon shop");
        }

        void Msg_GoToZed()
        {
            ShowTooltip(true, StaticData.RUL ? "Доберись до Зэда" : "Go to Z");
        }

        void Msg_DestroyElectro()
        {
            ShowTooltip(true, StaticData.RUL ? "Стреляй по технике!" : "Shoot at objects!");
        }

        void Msg_ExitShop()
        {
            ShowTooltip(true, StaticData.RUL ? "Беги к выходу!" : "Get out shop!");
        }

        /// <summary>
        /// Places the player inside the shop and makes them invulnerable, then plays the dialog.
        /// ForDialog and Kostyl_StartSplashMoving each unsubscribe themselves, so they run on the
        /// first shown dialog only.
        /// </summary>
        public void OnActivation_GoToZed()
        {
            BeforeDialog();
            DialogViewer.I.OnDialogWasShown += ForDialog;
            BlackScreen.Instance.Hide(-1f);
            MissionsDialogs.PlayDialog(2, 10, null, true);
            DialogViewer.I.OnDialogWasShown += Kostyl_StartSplashMoving;
            ZedTalking?.Invoke();
        }

        void Kostyl_StartSplashMoving()
        {
            DialogViewer.I.OnDialogWasShown -= Kostyl_StartSplashMoving;
            NewShootingTutorial.I.StartShootingTutorial(this);
            oldIBM.enabled = false;
            m_Zed.AI.Stop();
        }

        /// <summary>
        /// Leaving through the exit zone teleports the player out, covers the screen and makes the
        /// player vulnerable again.
        /// </summary>
        public void OnActivation_PlayerExitZone()
        {
            ShowTooltip(false);
            ExitFromShop();
            SetOnBlackScreen();
            SetPlayerInvulnerable(value: false);
        }

        public void OnActivation_BuyShotgun()
        {
            TP2();
            Msg_GoToZed();
        }

        [ContextMenu("ADDCELL")]
        public void addCell()
        {
            // Editor context action that inserts an empty slot at index 1 of m_Tasks.
            m_Tasks.Insert(1, null);
        }

        private void Start()
        {
            mtZed = new MasterTimer(3, 3, 1);

            // If the player already holds more than the threshold of shotgun ammo, the purchase
            // stage counts as done and the shop events are never subscribed.
            m_BuyShotgun = CharacterHelper.CheckAmmoMoreThan(WeaponsSubTypes.SHOTGUN, countForShotGun);
            if (!m_BuyShotgun)
            {
                House.ShopWeapon.BuyEvent += OnBuyShotgun;
                controllerShopWeapons = ControllerEnterToBuilding.I.GetComponentInChildren<ControllerShopWeapons>();
                controllerShopWeapons.Enter += EnterInShop;
            }

            oldIBM = GetComponent<IBotMission>();

            mAI = m_Zed.GetComponent<MissionAI>();
            // The coroutine disables the mission AI one frame later, so the disable lands after
            // the first frame's Start calls. ForDialog turns it back on.
            StartCoroutine(kostyl());
            StartMission();
            TP1();
        }

        IEnumerator kostyl()
        {
            yield return null;
            if (mAI != null)
                mAI.enabled = false;
        }

        public void TP1()
        {
            if (!testTPS[0])
            {
                return;
            }
        }

        public void TP2()
        {
            if (!testTPS[1])
                return;
        }

        public void TP3()
        {
            if (!testTPS[2])
                return;
        }

        public void ZedStopShoot()
        {
            mAI.StopShhot();
        }

        void BeforeDialog()
        {
            SetPlayerInvulnerable(true);
            EnterShop();
        }

        /// <summary>
        /// Zed is deactivated before the move and reactivated after it, so he reappears at the new
        /// spot rather than moving there while active.
        /// </summary>
        void ForDialog()
        {
            DialogViewer.I.OnDialogWasShown -= ForDialog;
            if (mAI != null)
                mAI.enabled = true;

            m_Zed.gameObject.SetActive(false);
            m_Zed.transform.position = m_TeleportIfTrueZed.position;
            m_Zed.gameObject.SetActive(true);
            TP3();
            Msg_DestroyElectro();
        }

        public bool ConditionSpeakAtZed()
        {
            return speakAtZes;
        }

        /// <summary>
        /// Unsubscribes the handlers that StartMission added and lifts the blocks it set.
        /// </summary>
        void OnComplete()
        {
            ControllerOfferEvents.Static_SetBlock(false);
            ShowTooltip(false);

            ClearTarget();

            m_Zed.LifeControl.OnDeath -= MissionFailed;
            PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;

            PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;

            BlockBonusTank(false);
        }

        public void Missioncomplete(bool sucsess)
        {
            // Setting IsMissionEnd first stops Update from polling waypoints before the object is
            // destroyed.
            IsMissionEnd = true;

            OnComplete();
            GameObject.Destroy(gameObject);
        }

        public void OnSeatTarget(VehicleInfo veh)
        {
            SimpleWaypoint currentWaypoint = GetCurrentTarget();
            if (currentWaypoint != null)
                currentWaypoint.Check(new GetInData(veh));
        }

        public void StartMission()
        {
            base.StartMission();

            ControllerOfferEvents.Static_SetBlock(true);

            PlayerController.I.VehicleControl.InVeh += OnSeatTarget;

            OnCompleteMission += Missioncomplete;
            OnMissionFaled += (o) =>
            {
                Missioncomplete(false);
            };

            PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
            m_Zed.LifeControl.OnDeath += MissionFailed;

            IsMissionEnd = false;
            m_Stage1 = true;
            // A working copy of m_ObjectCount, counted down by object deaths.
            m_SavedObjectCount = m_ObjectCount;

            for (int i = 0; i < m_Objects.Length; i++)
            {
                // Each object death lowers the count. With m_ObjectCount 15, the first death
                // starts the alarm once and brings the count to 14, which plays dialog 11. The
                // fifteenth death brings it to 0 and plays the final dialog. Further deaths take
                // the count below zero and trigger nothing.
                m_Objects[i].OnDeath += (o) =>
                {
                    m_SavedObjectCount--;

                    if (!playSignaling)
                        PlaySignaling();

                    if (m_SavedObjectCount == m_ObjectCount - 1)
                        DestroyTelekDialog();

                    if (m_SavedObjectCount == 0 && !m_technoIsDestroyed)
                        LastTelekDialog();
                };
            }

            Msg_BuyShotGun();

            BlockBonusTank(true);
        }

        private void MissionFailed(GameObject obj)
        {
            OnMissionFaled(obj);
        }

        void PlaySignaling()
        {
            playSignaling = true;
            // The returned handle is kept so ExitFromShop can stop this sound.
            asiNumber = AudioController.PlaySoundAtPosition(signaling, playerExitZone.transform.position, 2, 0.5f);
        }

        void SetTechnoDestroyed()
        {
            m_technoIsDestroyed = true;
        }

        public bool ZedConditionTimer()
        {
            return mtZed.ImprovedTick();
        }

        public void InitDialog()
        {
            var par = new UserMessages.UserDialogMessageParams()
            {
                UIParams = new UserMessages.UserMessageUIParams
                {
                    main = StaticData.RUL ? "Зайти в магазин электроники?" : "Enter to electronic shop?",
                    cancel = StaticData.RUL ? "Неохота" : "Cancel",
                    accept = StaticData.RUL ? "Зайдем" : "Go",
                    mainSprite = null,
                    cancelSprite = null,
                    acceptSprite = null,
                    isAccept = true
                },
                OnAccept = () => { EnterShop(); },
                OnCancel = () => { DontWantEnterShop(); }
            };

            ManagerUserMessages.SetMessage(par);
        }

        /// <summary>
        /// Switches the lighting to the interior and teleports the player inside. If the player has
        /// no weapon in that family, or it holds fewer than 14 rounds, the threshold amount is
        /// added. The shotgun is then selected.
        /// </summary>
        public void EnterShop()
        {
            m_Shop.SetActive(true);
            m_IsEnterInShop = true;
            LightIn.SetActive(true);
            SunLight.I.gameObject.SetActive(false);
            PlayerController.I.PlayerTarget.transform.position = m_TeleportIfTrue.position;
            GlobalWeapon gw = PlayerController.I.ControlWeapon.GetCurrentChooseWeaponInFamily(WeaponsKinds.Stack_1798);
            
            if (gw == null || gw.Ammo.FullAmmo < countForShotGun)
            {
                PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.Stack_1798, countForShotGun);
            }
            
            Player.Info.Inventory.Weapons.SetCurrentWeapon(WeaponsSubTypes.SHOTGUN);
            PlayerToElectronic?.Invoke();
        }

        public void DestroyTelekDialog()
        {
            MissionsDialogs.PlayDialog(2, 11, null, false);
        }

        public void LastTelekDialog()
        {
            NeedDestroyElectronic?.Invoke();
            // SetTechnoDestroyed is passed as the dialog's callback, so ConditionTechnoIsDestroyed
            // becomes true only through that callback.
            MissionsDialogs.PlayDialog(2, 12, SetTechnoDestroyed, false);
            Msg_ExitShop();
            mAI.StopShhot();
        }

        public void DontWantEnterShop()
        {
            ExitFromShop();
            ReturnLastTarget();
        }

        /// <summary>
        /// Undoes the lighting switch from EnterShop, teleports the player outside, points the
        /// free-look camera as the outside marker faces and stops the alarm sound.
        /// </summary>
        public void ExitFromShop()
        {
            LightIn.SetActive(false);
            SunLight.I.gameObject.SetActive(true);
            PlayerController.I.PlayerTarget.transform.position = m_TeleportIfFalse.position;
            FreeLookCam.I.LookAtCopyFromTarget(m_TeleportIfFalse);
            AudioController.RemoveSource(asiNumber);
            PlayerExitToElectro?.Invoke();
        }

        public void DefferedExitFromShop()
        {
            StartCoroutine(PauseForExitShop());
        }

        private IEnumerator PauseForExitShop()
        {
            // WaitForSeconds uses scaled time, so a paused time scale delays the exit.
            yield return new WaitForSeconds(0.5f);
            ExitFromShop();
        }

        /// <summary>
        /// With the defaults it hides the tooltip; it shows str only when state is true.
        /// </summary>
        void ShowTooltip(bool state = false, string str = null)
        {
            if (state)
            {
                MissionTooltip.Instance.ShowTooltip(str);
                return;
            
            }
            MissionTooltip.Instance.HideTooltip();
        }

        public bool ConditionBuyShotgun()
        {
            return m_BuyShotgun;
        }

        void OnBuyShotgun(WeaponsSubTypes type, WeaponsKinds kind)
        {
            // Only a shotgun purchase counts. Unsubscribing makes the flag and event fire once.
            if (type == WeaponsSubTypes.SHOTGUN)
            {
                House.ShopWeapon.BuyEvent -= OnBuyShotgun;
                BuyWeapon?.Invoke();
                m_BuyShotgun = true;
            }
        }

        void EnterInShop(int id)
        {
            // Tops up funds so the purchase is affordable. For example, 1200 becomes 4200, while
            // 3000 or more is left unchanged. The handler then removes itself, so it runs on the
            // first entry only.
            if (PlayerController.I.ControlCurrency.Money < 3000)
                PlayerController.I.ControlCurrency.Money += 3000;

            controllerShopWeapons.Enter -= EnterInShop;
            ShowTooltip(false);
            KostylForTutorial.I.StartWeaponShotgunTutor();
            PlayerToWeaponShop?.Invoke();
        }

        public bool ConditionTechnoIsDestroyed()
        {
            return m_technoIsDestroyed;
        }

        public void SetOnExitTrigger()
        {
            m_Zed.AI.SetTarget(Player.Info.TF);
            mAI.SetTarget(Player.Info.TF);
        }

        public void SetPlayerInvulnerable(bool value)
        {
            Player.Info.LifeControl.isInvulnerable = value;
        }

        public bool IsEnterInShop()
        {
            return m_IsEnterInShop;
        }

        /// <summary>
        /// Returns the same flag as IsEnterInShop.
        /// </summary>
        public bool Stage2()
        {
            return m_IsEnterInShop;
        }

        public bool Stage1()
        {
            return m_Stage1;
        }

        public void SetOnBlackScreen()
        {
            BlackScreen.Instance.Show(-1f);
        }

        public void TurnOnZed()
        {
            oldIBM.enabled = true;
        }

        void Update()
        {
            if (IsMissionEnd)
                return;

            // When m_CheckTimer ticks, the current waypoint is checked against the player's
            // position, reusing the playerDestination field through Set. The timer is then reset
            // to its maximum.
            if (m_CheckTimer.Tick())
            {
                SimpleWaypoint currentWaypoint = GetCurrentTarget();
                if (currentWaypoint != null)
                    currentWaypoint.Check(playerDestination.Set(PlayerController.I.PlayerTarget.TF.position));
                m_CheckTimer.SetTimerToMax();
            }
        }
    }
}
