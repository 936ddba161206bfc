/*
 * Runs an escape mission. StartMission hooks completion and failure, including player death, and
 * pins the wanted level at 4 stars. It halts traffic and makes the listed police cars chase the
 * car spawner's vehicle. It shows a driving tutorial once per run and a delayed tooltip. While the
 * mission runs, Update checks the current target against the player position on each check-timer
 * tick and activates the Enough trigger once the PokatyshkyInSec timer fires. Missioncomplete
 * unhooks the death handler, re-enables the CEB button and destroys the Zed and this object.
 */
using UnityEngine;
using System.Collections;

namespace PrilaVan
{
    public class Mission1_1 : IMission
    {

        /// <summary>
        /// Static, so the tutorial is shown only for the first mission instance in a run.
        /// </summary>
        private static bool IsTutorShown;
        private MasterTimer m_TriggerActive;
        private DestinationData playerDestination = new DestinationData();
        private ZedShootCops m_ZedShootCops;
        [SerializeField]
        private IObjectForWaypoint m_CarSpawner;
        [SerializeField]
        private CharacterInfo m_Zed;
        [SerializeField]
        private SwitchTrigger Enough;
        [SerializeField]
        private float PokatyshkyInSec;
        [SerializeField]
        private IObjectForWaypoint[] m_Police;
        [SerializeField]
        private IObjectForWaypoint m_ZedSpawner;

        public static event System.Action PlayerBamInStaticObject;

        public static event System.Action EventStartMission;

        void Start()
        {
            IsMissionEnd = true;
            StartMission();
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
                // When a spawner is set, its character replaces the serialized m_Zed.
                m_Zed = m_ZedSpawner.Get().GetComponent<CharacterInfo>();
            }
            OnCompleteMission += Missioncomplete;
            // Every failure is routed into Missioncomplete(false).
            OnMissionFaled += (o) => { Missioncomplete(false); };
            PlayerController.I.PlayerTarget.LifeControl.OnDeath += MissionFailed;

            IsMissionEnd = false;
            ControllerMiscPolice.I.MaxStar = 4;
            ControllerMiscPolice.I.MinStar = 4;
            ControllerMiscPolice.I.Stars = 4;
            // Counts PokatyshkyInSec seconds until the Enough trigger is activated in Update.
            m_TriggerActive = new MasterTimer(PokatyshkyInSec, PokatyshkyInSec, 1);
            TSTrafficSpawner.I.ActiveAllCars(false, true);
            for (int i = 0; i < m_Police.Length; i++)
            {
                TSTrafficAI ai = m_Police[i].Get().GetComponent<TSTrafficAI>();
                // Every listed police car chases the same object, the car spawner's vehicle.
                ai.SetChaseTarget(m_CarSpawner.Get().transform);
                ai.behaviorSelector = TSTrafficAI.AIMode.Chaser;
            }
            if (!IsTutorShown)
            {
                StartCoroutine(Tutor());
                IsTutorShown = true;
            }
            StartCoroutine(LeaveMeAlone());
            BlockBonusTank(true);
            if (EventStartMission != null)
                EventStartMission();
        }

        private System.Collections.IEnumerator Tutor()
        {
            yield return new WaitForSeconds(0.1f);
            BlackScreen.Instance.Hide();
            FreeLookCam.I.LookAtForwardTarget();
            SplashTutorial.I.SetOnTutorial(SplashTutorialType.CarDrive);
        }

        private System.Collections.IEnumerator LeaveMeAlone()
        {
            FreeLookCam.I.LookAtForwardTarget();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            FreeLookCam.I.LookAtForwardTarget();
            yield return new WaitForSeconds(3f);
            // Shows the Russian text when StaticData.RUL is set, otherwise English.
            MissionTooltip.Instance.ShowTooltip(StaticData.RUL ? "Уйди от полиции" : "Get away from the police");
        }


        [ContextMenu("END")]
        void END()
        {
            // Context menu entry that forces success through OnCompleteMission.
            OnCompleteMission(true);
        }

        public void Missioncomplete(bool sucsess)
        {
            // Unhooked here because the player's life control outlives this mission object.
            PlayerController.I.PlayerTarget.LifeControl.OnDeath -= MissionFailed;
            MissionTooltip.Instance.HideTooltip();
            if (sucsess)
            {
                UIGamePanel.I.CEB.Active(true);
            }
            else
            {

            }
            IsMissionEnd = true;
            ClearTarget();
            if (m_Zed != null && m_Zed.GO != null)
            {
                Destroy(m_Zed.GO);
            }
            // CEB is re-enabled whatever the outcome, undoing BlockCar.
            UIGamePanel.I.CEB.Active(true);
            BlockBonusTank(false);
            Destroy(gameObject);
        }
        public void PlayDialog1()
        {
            MissionsDialogs.PlayDialog(0, 8);
        }

        public void PlayDialog2()
        {
        }

        public void BlockCar()
        {
            // Blocks the seat of the spawner's car and hides the CEB button until the mission
            // ends.
            CarDetails cardet = m_CarSpawner.Get().GetComponent<CarDetails>();
            cardet.BlockSeat = true;
            UIGamePanel.I.CEB.Active(false);
        }

        void Update()
        {
            if (IsMissionEnd)
                return;
            if (m_CheckTimer != null && m_CheckTimer.Tick())
            {
                var current = GetCurrentTarget();
                if (current != null)
                {
                    current.Check(playerDestination.Set(PlayerController.I.PlayerTarget.TF.position));
                }
                if (ZedShootCops != null && ZedShootCops.Killed >= 4)
                {
                    Enough.SetActive();
                }
                m_CheckTimer.SetTimerToMax();
            }
            if (m_TriggerActive != null && m_TriggerActive.Tick())
            {
                Enough.SetActive();
            }
        }

        /// <summary>
        /// The lookup is done once and cached. m_Zed may have been replaced from m_ZedSpawner in
        /// StartMission; with no Zed there is nothing to look up.
        /// </summary>
        private ZedShootCops ZedShootCops
        {
            get
            {
                if (m_ZedShootCops == null && m_Zed != null)
                    m_ZedShootCops = m_Zed.GetComponent<ZedShootCops>();
                return m_ZedShootCops;
            }
        }
    }
}
