/*
 * Runs a sniper mission around the NPC Zed. Start disables the police and places Zed crouching at
 * his start point, then waits for the player to equip a sniper rifle and aim at him. The step
 * flags (boxes, mine tanks, waves, escape) are set by the Yay and on methods and read back through
 * their matching bool methods. Update checks the current waypoint against the player's position on
 * each timer tick. Player death or Zed's death fails the mission through OnMissionFaled, and
 * Missioncomplete undoes the police, render-distance, tooltip and bonus-tank changes before
 * destroying the mission object.
 */
using System;
using System.Collections;
using UnityEngine;
using Weapons;

namespace PrilaVan
{
    public class DefendZedMission : IMission
    {                
        [SerializeField] private CharacterInfo originalZed;
        [SerializeField] private Transform zedStartPoint;
        [SerializeField] private GameObject m_NPCHPBar;
        [SerializeField] private Transform tpBack;

        /// <summary>
        /// These are static events with no arguments. PlayerChooseWeapon is raised from
        /// ChangeWeapon, PlayerSeeZed from PlayerSeeZedAnalytics, and ZedSetBomb from AngryWave1on.
        /// </summary>
        public static event System.Action PlayerChooseWeapon;
        public static event System.Action PlayerSeeZed;
        public static event System.Action ZedSetBomb;

        /// <summary>
        /// This flag is set false when a wait starts and true once WaitSold's delay elapses;
        /// AngryWave1on and AngryWave2on also clear it.
        /// </summary>
        private bool waitSoldBool;

        DestinationData playerDestination = new DestinationData();
        bool m_ZedSeen;       

        bool zedCanGoBoxesBool;
        bool zedCanGoMineTanksBool;
        bool zedCanGoRunBool;
        bool zedInBoxesBool;
        bool zedMineTanksRightNowBool;
        bool angryWave1;
        bool angryWave2;
        bool zedEscapedBool;

        private static ClothKinds lastCloth;
        private static bool lastClothIsExist;

        void Start()
        {
            // Update returns while this is true, and StartMission clears it once its subscriptions
            // are in place.
            IsMissionEnd = true;
            StartMission();
            PoliceDisable();
            TeleportZedToStart();
            ActiveZed(true);
            MakeZedImmortal(false);
            StartCoroutine(SitKostyl());
            Player.Info.Inventory.Weapons.ChangeCurrentWeapon += ChangeWeapon;
            // If a sniper rifle is already equipped, no change event will fire, so the check runs
            // once by hand.
            if (Player.Info.Inventory.Weapons.CurrentWeapon.SUBTYPE == (int)WeaponsSubTypes.SNIPER)
            {
                ChangeWeapon();
            }
        }

        /// <summary>
        /// On quit, the cloth state is reset the same way as after Zed's death.
        /// </summary>
        private void OnApplicationQuit()
        {
            SetLastCloth();
            RemoveWorkerCloth();
        }

        private void ShowTooltip(bool state = false, string str = null)
        {
            if (state) MissionTooltip.Instance.ShowTooltip(str);
            else MissionTooltip.Instance.HideTooltip();

        }


        public static void InitCloth()
        {
        }

        public static void SetWorkerCloth()
        {
        }

        public static void SetLastCloth()
        {
        }

        public static void RemoveWorkerCloth()
        {
            lastClothIsExist = false;
        }

        /// <summary>
        /// One-shot: the handler unsubscribes itself on the first switch to a sniper rifle, so
        /// PlayerChooseWeapon is raised at most once.
        /// </summary>
        private void ChangeWeapon()
        {
            if (Player.Info.Inventory.Weapons.CurrentWeapon.SUBTYPE == (int)WeaponsSubTypes.SNIPER)
            {
                Player.Info.Inventory.Weapons.ChangeCurrentWeapon -= ChangeWeapon;
                if (PlayerChooseWeapon != null)
                    PlayerChooseWeapon();              
            }
        }

        IEnumerator SitKostyl()
        {
            yield return null;
            yield return null;
            yield return null;
            ZedSitDown();
        }

        void TeleportZedToStart()
        {
            originalZed.transform.position = zedStartPoint.position;
            originalZed.transform.rotation = zedStartPoint.rotation;
        }

        public void ActiveZed(bool value)
        {
            originalZed.gameObject.SetActive(value);
        }

        public void MakeZedImmortal(bool value)
        {                      
            // GetComponent searches only Zed's own object, so the Healther must sit there rather
            // than on a child.
            originalZed.GetComponent<Healther>().Immortal = value;
        }

        public void ZedSitDown()
        {
            originalZed.MoveControl.IsCrouch = true;
        }

        public void ZedStandUp()
        {
            originalZed.MoveControl.IsCrouch = false;
        }


        public void StartMission()
        {
            base.StartMission();
            OnCompleteMission += Missioncomplete;
            // A failure raised through OnMissionFaled is routed into Missioncomplete(false), so
            // both outcomes share one teardown.
            OnMissionFaled += (o) => Missioncomplete(false);
            originalZed.LifeControl.OnDeath += ZedDead;
            PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
            // IHaveSeenZed unsubscribes itself once a scope hit lands on Zed, so dialog 20 plays
            // only once.
            SniperRifleControl.I.OnTarget += IHaveSeenZed;
            IsMissionEnd = false;
            MissionsDialogs.PlayDialog(2, 19);
            ShowTooltip(true, StaticData.RUL ? "Достань винтовку и наведись на Зеда." : "Get a sniper rifle and aim at Zed.");
            // The widened render distance stays in force until ZedEscapedYay or OnComplete
            // restores it.
            ExpandRenderArea(true);
            BlockBonusTank(true);
        }

        void MissionFailed(GameObject obj)
        {
            OnMissionFaled(obj);
        }

        public void PoliceEnable()
        {
            FMPoliceController.SpawnStopAll(false);
            FMPoliceTraffic.StopSpawn(false);
            EventsHandlerPolice.I.Active(true);
            ControllerMiscPolice.I.MaxStar = ControllerMiscPolice.StarsCount;
            ControllerMiscPolice.I.MinStar = 0;
            ControllerMiscPolice.I.Stars = 0;
        }

        public void PoliceDisable()
        {
            FMPoliceController.SpawnStopAll(true);
            FMPoliceTraffic.StopSpawn(true);
            FMPoliceController.AllDespawn();
            FMPoliceTraffic.DespawnAll();
            ControllerMiscPolice.I.MaxStar = 0;
            ControllerMiscPolice.I.MinStar = 0;
            ControllerMiscPolice.I.Stars = 0;
            EventsHandlerPolice.I.Active(false);
        }

        void IHaveSeenZed(RaycastHit[] vis)
        {
            // Zed is matched by the first Rigidbody found on him or his children.
            Rigidbody targetRb = originalZed.GetComponentInChildren<Rigidbody>();
            for (int i = 0; i < vis.Length; i++)
            {
                // The m_ZedSeen check stops a second matching hit in the same array from repeating
                // the dialog after the unsubscribe.
                if (vis[i].rigidbody == targetRb && !m_ZedSeen)
                {
                    SniperRifleControl.I.OnTarget -= IHaveSeenZed;
                    m_ZedSeen = true;
                    MissionTooltip.Instance.HideTooltip();
                    MissionsDialogs.PlayDialog(2, 20);
                }
            }
        }

        public void EnabledZedHealthBar(bool state)
        {            
            if (state)
            {
                // Each call with true creates a new bar instance, binds it to Zed and registers it
                // as CheckPointArrow's unique target 2 units above him. Calling with false only
                // removes the unique target.
                RectTransform tr = Instantiate(m_NPCHPBar).GetComponent<RectTransform>();
                tr.GetComponent<NPCHPBar>().SetNPC(originalZed.GO);

                CheckPointArrow.Instance.AddUniqueTarget(originalZed.TF, tr, new Vector3(0, 2, 0));
            }
            else
                CheckPointArrow.Instance.RemoveUnique();
        }

        public bool HaveISeenZed()
        {
            return m_ZedSeen;
        }

        void TeleportPlayerBack()
        {
            // tpBack is where the player is placed after Zed dies.
            Player.CurrentObjectPlayerControl.position = tpBack.position;
            Player.CurrentObjectPlayerControl.rotation = tpBack.rotation;
        }

        public void Missioncomplete(bool sucsess)
        {
            if (sucsess)
            {
            }
            else
            {
                // Only a failure turns the sniper scope off; both outcomes then share the same
                // teardown and destroy this object.
                SniperRifleControl.I.State = SniperControlState.Off;
            }
            IsMissionEnd = true;
            OnComplete();
            Destroy(this.gameObject);
        }


        private void OnComplete()
        {
            // Releases the subscriptions StartMission made on outside objects, and reverses
            // PoliceDisable, ExpandRenderArea(true) and BlockBonusTank(true).
            SniperRifleControl.I.OnTarget -= IHaveSeenZed;
            originalZed.LifeControl.OnDeath -= ZedDead;
            PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
            PoliceEnable();
            ExpandRenderArea(false);
            ClearTarget();
            ShowTooltip(false);
            BlockBonusTank(false);
        }

        void ZedDead(GameObject obj)
        {
            // The rest of the failure runs in the callback once the 2-second black screen is
            // shown, so Zed's removal and the player's teleport happen behind it.
            BlackScreen.Instance.Show(2f, ZedDeadOnBlackScreen);
            originalZed.LifeControl.OnDeath -= ZedDead;
        }

        void ZedDeadOnBlackScreen()
        {
            SetLastCloth();
            RemoveWorkerCloth();

            ActiveZed(false);

            TeleportPlayerBack();
            BlackScreen.Instance.Hide(2f);

            IsMissionEnd = true;
            // Raising OnMissionFaled runs Missioncomplete(false) through the handler added in
            // StartMission, which performs the teardown.
            OnMissionFaled(originalZed.gameObject);
            Destroy(this.gameObject);
        }

        public void SeeZed_OnActivation()
        {
            PlayerSeeZedAnalytics ();
            EnabledZedHealthBar(true);
            ShowTooltip(true, StaticData.RUL ? "Сними охрану у ящиков" : "Kill enemy guards near the boxes");            
        }

        public void SaveMeTalk()
        {
            MissionsDialogs.PlayDialog(2, 21);
            ShowTooltip(true, StaticData.RUL ? "Убери подкрепление охранников" : "Kill enemy guards");
        }

        public void WaitAfterMission_OnActivation()
        {
            EnabledZedHealthBar(false);
            ShowTooltip(false);
        }



        void Update()
        {
            // Waypoint checks are throttled by m_CheckTimer: the player's position is tested only
            // when the timer ticks, then the timer is reset to its maximum.
            if (IsMissionEnd) return;

            if (m_CheckTimer.Tick())
            {
                SimpleWaypoint tempWaypoint = GetCurrentTarget();

                if (tempWaypoint != null)
                {
                    tempWaypoint.Check(playerDestination.Set(Player.CurrentObjectPlayerControl.position));
                }
                m_CheckTimer.SetTimerToMax();
            }
        }

        public void WaitTheSecondBefore(float time)
        {
            waitSoldBool = false;
            // Each call starts a new WaitSold coroutine, and one started earlier still sets the
            // flag when its own delay ends.
            StartCoroutine(WaitSold(time));
        }

        IEnumerator WaitSold(float time)
        {
            // WaitForSeconds uses scaled time, so the delay stretches when Time.timeScale is
            // lowered.
            yield return new WaitForSeconds(time);
            waitSoldBool = true;
        }

        public bool WaitSoldBool()
        {
            return waitSoldBool;
        }

        public void ZedCanGoBoxesYay()
        {
            zedCanGoBoxesBool = true;
        }

        public bool ZedCanGoBoxes()
        {
            return zedCanGoBoxesBool;
        }

        public void ZedCanGoMineTanksYay()
        {
            MissionTooltip.Instance.HideTooltip();
            zedCanGoMineTanksBool = true;
        }

        public bool ZedCanGoMineTanks()
        {
            return zedCanGoMineTanksBool;
        }

        public void ZedCanGoRunYay()
        {
            zedCanGoRunBool = true;
        }

        public bool ZedCanGoRun()
        {
            return zedCanGoRunBool;
        }

        public void ZedInBoxesYay()
        {
            zedInBoxesBool = true;
            ShowTooltip(true, StaticData.RUL ? "Сними охрану у цистерн." : "Kill enemy guards near the cistern.");
        }

        public bool ZedInBoxes()
        {
            return zedInBoxesBool;
        }

        public void ZedMineTanksRightNowYay()
        {
            zedMineTanksRightNowBool = true;
        }

        public bool ZedMineTanksRightNow()
        {
            return zedMineTanksRightNowBool;
        }

        /// <summary>
        /// Starts the first wave. It plays dialog 21 with the reinforcements tooltip through
        /// SaveMeTalk, resets the wait flag and raises ZedSetBomb.
        /// </summary>
        public void AngryWave1on()
        {
            SaveMeTalk();
            angryWave1 = true;
            waitSoldBool = false;

            if (ZedSetBomb != null)
                ZedSetBomb();
        }

        public bool AngryWave1()
        {
            return angryWave1;
        }

        public void AngryWave2on()
        {
            angryWave2 = true;
            waitSoldBool = false;
        }

        public bool AngryWave2()
        {
            return angryWave2;
        }

        public void ZedEscapedYay()
        {
            zedEscapedBool = true;
            ExpandRenderArea(false);
            MakeZedImmortal(true);
        }

        public bool ZedEscaped()
        {
            return zedEscapedBool;
        }

        public void ExpandRenderArea(bool expand)
        {            
            // Passes 2 and 400 when expanding and 0 and 1 when restoring. StartMission expands,
            // while ZedEscapedYay and OnComplete restore.
            OptimizeOnDistance.DisableRenderOnDistance.I.ChangeDistance(expand ? 2 : 0, expand ? 400 : 1);
        }

        public void PlayerSeeZedAnalytics()
        {
            // Raised on every call, including each one from SeeZed_OnActivation.
            if (PlayerSeeZed != null)
                PlayerSeeZed();
        }
    }
}
