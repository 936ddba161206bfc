/*
 * Runs a chain of sub-missions, using m_SubMissions as a queue. The head entry is copied under
 * this object, its optional Before cutscene plays, then its Mission object is activated. Success
 * plays the After cutscene, then EndSubMission drops the head and starts the next. Once the list
 * is empty, OnCompleteFullMission(true) resets icons and mission UI, raises MissionChange and
 * destroys this object. A failure shows a restart dialog after two seconds, and the first mission
 * start can offer a teleport.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameMaps;
using UnityEngine;
using UserMessages;

namespace PrilaVan
{
    public class WholeMissionControllerSpawner:MonoBehaviour, IClientLog
    {
        /// <summary>
        /// The empty default delegate lets MissionChange be raised without a null check.
        /// </summary>
        public static event Action<bool> MissionChange = delegate {  };
        [SerializeField] private bool IsLog;
        [SerializeField] private List<SubMission> m_SubMissions;
        private List<SubMission> CompletedMissions = new List<SubMission>();
        [SerializeField] private bool m_KickFromCarOnEnd = true;
        
        private SubMission m_CurrentMission;  
        /// <summary>
        /// Start adds the cleanup handler. EndSubMission invokes this with true after the last
        /// sub-mission, and MissionRestartCancel invokes it with false.
        /// </summary>
        public Action<bool> OnCompleteFullMission;
        [SerializeField] private string startNameChild = "SubMission";
        private bool m_FirstMissionBegin;
        /// <summary>
        /// A single one-second wait, reused by every teleport offer.
        /// </summary>
        private readonly YieldInstruction _yi = new WaitForSeconds(1.0f);
        private UserTopDialogMessageParams _message;
        
        /// <summary>
        /// Later sub-missions receive IsLog when StartCurrentSubMission runs.
        /// </summary>
        public void SetLog(bool state)
        {
            IsLog = state;
            if (m_CurrentMission != null)
                m_CurrentMission.SetLog(state);
        }

        void KostilOffers(bool state)
        {
            ControllerOfferEvents.Static_SetBlock(state,true); 
        }

        private void PoliceEnable()
        {
            FMPoliceController.SpawnStopAll(false);
            FMPoliceTraffic.StopSpawn(false);
            EventsHandlerPolice.I.Active(true);
            ControllerMiscPolice.I.Stars = 0;
            
            ControllerMiscPolice.I.MaxStar = ControllerMiscPolice.StarsCount;
            ControllerMiscPolice.I.MinStar = 0;
        }

        public void PlayerTeleport(Transform target)
        {
            Tutorial.CharacterHelper.Teleport(target);
        }

        public void FullPlayerTeleport(Transform target)
        {
            Tutorial.CharacterHelper.FullTeleport(target);
        }

        /// <summary>
        /// m_SubMissions[0] still holds the failed sub-mission, because only EndSubMission removes
        /// entries. Destroying the copy and calling StartNextSubMission therefore replays it from
        /// its Before cutscene.
        /// </summary>
        void SubMissionRestart()
        {
            StopDeferredOfferTeleportToBeginMission();
            PoliceEnable();
            KostilOffers(false);
            WreckedVehiclesController.I.Clear();
            Destroy(m_CurrentMission.gameObject);
            if (m_SubMissions[0].MissionRespawnPoint != null)
            {
                PlayerTeleport(m_SubMissions[0].MissionRespawnPoint);
                WalkLifeController.I.RespawnAction();
            }
            else
            {
                WalkLifeController.I.DefaultRespawnAction();
            }
            StartCoroutine(StartNextSubMission());
        }

        void MissionRestartCancel()
        {
            KostilOffers(false);
            MiniKostilMissionController.I.MissionUI.Failed.Set(String.Empty);
            OnCompleteFullMission(false);
        }
        
        /// <summary>
        /// By default the player is forced out of the vehicle. With m_KickFromCarOnEnd false, only
        /// the car-control transform is detached from its parent.
        /// </summary>
        void KickPlayer()
        {
            if (PlayerController.I.PlayerTarget.GetCarControl.CharInVehicle)
            {
                if(!m_KickFromCarOnEnd)
                    PlayerController.I.PlayerTarget.GetCarControl.transform.SetParent(null);
                else
                    PlayerController.I.PlayerTarget.GetCarControl.GetOutOfVehicle(MotoVisualRemove.Force, true);
            }
        }
        /// <summary>
        /// The handlers added here are removed in EndSubMission. A sub-mission without a Mission
        /// object counts as an immediate success and goes straight to its After cutscene.
        /// </summary>
        void StartCurrentSubMission()
        {
            if (m_CurrentMission.Before != null)
                m_CurrentMission.Before.gameObject.SetActive(false);
            
            if (m_CurrentMission.Mission != null)
            {
                m_CurrentMission.Mission.OnCompleteMission += CompleteSubMission;
                m_CurrentMission.Mission.OnMissionFaled += FailedSubMission;
                m_CurrentMission.Mission.SetLog(IsLog);
                m_CurrentMission.Mission.gameObject.SetActive(true);
                MiniKostilMissionController.I.START_MISSION(m_CurrentMission.MissionID);
                StartDeferredOfferTeleportToBeginMission();
            }
            else
            {
                CompleteSubMission(true);
            }
        }
        IEnumerator StartNextSubMission()
        {
            
            MapObjectController.I.IconsLessThanPriority(PriorityMapIcon.Mission);
            
            // A copy is used, so the list entry stays intact for a restart.
            m_CurrentMission = Instantiate(m_SubMissions[0]);
            m_CurrentMission.transform.SetParent(transform, true);
            if (m_CurrentMission.Before != null)
            {
                m_CurrentMission.Before.SetAutomaticStart();
                m_CurrentMission.Before.EndCutscene += StartCurrentSubMission;
                m_CurrentMission.Before.gameObject.SetActive(true);
            }
            else
            {
                StartCurrentSubMission();
            }


            // Nothing is awaited; all the work happens in the first step inside StartCoroutine.
            yield break;
        }

        void EndSubMission()
        {
            if (m_CurrentMission.After != null)
                m_CurrentMission.After.gameObject.SetActive(false);
            
            if (m_CurrentMission.Before != null)
                m_CurrentMission.Before.EndCutscene -= StartCurrentSubMission;
            
            if (m_CurrentMission.Mission != null)
            {
                m_CurrentMission.Mission.OnCompleteMission -= CompleteSubMission;
                m_CurrentMission.Mission.OnMissionFaled -= FailedSubMission;
            }
            if (m_CurrentMission.After != null)
                m_CurrentMission.After.EndCutscene -= EndSubMission;
            
            // This is the only place entries leave the list, so the head is the current
            // sub-mission until it ends successfully.
            m_SubMissions.RemoveAt(0);

            // The last copy is not destroyed here. It is a child of this object, which the
            // completion handler destroys.
            if (m_SubMissions.Count > 0)
            {
                Destroy(m_CurrentMission.gameObject);
                StartCoroutine(StartNextSubMission());
            }
            else
            {
                KostilOffers(false);
                OnCompleteFullMission(true);
            }
        }

        void FailedSubMission(GameObject obj)
        {
            CompleteSubMission(false);
        }
        
        void CompleteSubMission(bool sucsess)
        {
            if (sucsess)
            {
                KickPlayer();
                if (m_CurrentMission.Mission != null)
                    m_CurrentMission.Mission.gameObject.SetActive(false);
                
                if (m_CurrentMission.After != null)
                {
                    m_CurrentMission.After.SetAutomaticStart();
                    m_CurrentMission.After.EndCutscene += EndSubMission;
                    m_CurrentMission.After.gameObject.SetActive(true);
                }
                else
                {
                    EndSubMission();
                }
            }
            else
            {
                // Failure stops any pending offer, kicks the player and blocks offers. After a
                // two-second timer the fail dialog appears: accepting shows an ad and restarts the
                // sub-mission, and cancelling ends the whole mission with false.
                StopDeferredOfferTeleportToBeginMission();
                KickPlayer();
                KostilOffers(true);
                WalkLifeController.I.IClickedRestart = true;
                TimerController.StaticAddTimer(2, () =>
                {

                    ControllerUserDialogMessage.I.OnMissionFail(() =>
                    {
                        AdGenerator.I.ShowAnyAD(true, 1, null);
                        SubMissionRestart();
                    }, MissionRestartCancel);
                }, true);
            }
        }
        
        /// <summary>
        /// The message and completion handler are set up before the first sub-mission starts, since
        /// both can be used as soon as it begins.
        /// </summary>
        void Start()
        {
            InitMessage();
            OnCompleteFullMission += (b) =>
            {
                MapObjectController .I.IconsLessThanPriority(PriorityMapIcon.Default);
                MiniKostilMissionController.I.CLEAR_MISSION();
                MissionChange(b);
                Destroy(gameObject);
            };
            StartCoroutine(StartNextSubMission());
        }

        private void StopDeferredOfferTeleportToBeginMission()
        {
            if (m_CoroutineOfferTeleportToBeginMission != null)
            {
                StopCoroutine(m_CoroutineOfferTeleportToBeginMission);
                m_CoroutineOfferTeleportToBeginMission = null;
                ManagerUserMessages.Hide(TypeUserMessage.TopDialog);
            }
        }

        /// <summary>
        /// m_FirstMissionBegin is only ever set to true, so restarts and later sub-missions never
        /// offer the teleport again.
        /// </summary>
        private void StartDeferredOfferTeleportToBeginMission()
        {
            if (!m_FirstMissionBegin)
            {
                m_FirstMissionBegin = true;
                StopDeferredOfferTeleportToBeginMission();
                // Without a respawn point the offer would end at once and leave its handle here.
                if (m_CurrentMission.MissionRespawnPoint != null)
                    m_CoroutineOfferTeleportToBeginMission = StartCoroutine(OfferTeleportToBeginMission());
            }
        }

        /// <summary>
        /// Unlike PlayerTeleport(Transform), this does a full teleport to the current sub-mission's
        /// respawn point, and does nothing when there is none.
        /// </summary>
        private void PlayerTeleport()
        {
            if (m_CurrentMission != null && m_CurrentMission.MissionRespawnPoint != null)
                FullPlayerTeleport(m_CurrentMission.MissionRespawnPoint);
        }

        /// <summary>
        /// The message text is picked once, when Start runs, from the two language variants by
        /// StaticData.RUL.
        /// </summary>
        private void InitMessage()
        {
            _message = new UserTopDialogMessageParams()
            {
                UIParams = new UserMessageUIParams() { main = StaticData.RUL ? "Перейти к миссии" : "Go to the mission",
                    accept = StaticData.RUL ? "Да":"Yes",
                    cancel = StaticData.RUL ? "Нет":"No", isAccept = true },
                OnAccept = OnAcceptCallback,
                OnCancel = OnCancelCallback
            };
        }

        /// <summary>
        /// True only while the coroutine hides the message after its timeout. If that hide triggers
        /// the cancel callback, no user Cancel is recorded, since the timeout records Ignore.
        /// </summary>
        private bool m_Kostyl_IgnoreMessage;
        private void OnAcceptCallback()
        {
            StopDeferredOfferTeleportToBeginMission();
            PlayerTeleport();
            MissionAnalyticHelper.SetTeleportWindow(WindowState.Hide, UserAction.Accept);
        }

        private void OnCancelCallback()
        {
            StopDeferredOfferTeleportToBeginMission();
            if (!m_Kostyl_IgnoreMessage)
            {
                MissionAnalyticHelper.SetTeleportWindow(WindowState.Hide, UserAction.Cancel);
            }
        }
        
        private Coroutine m_CoroutineOfferTeleportToBeginMission;

        /// <summary>
        /// The coroutine waits one second, then shows the offer only beyond 50 units; at 60 units
        /// the squared distance is 3600 &gt; 2500. The offer stays up for ten seconds before being
        /// hidden as ignored. Accepting or cancelling earlier stops the coroutine and hides the
        /// message.
        /// </summary>
        private IEnumerator OfferTeleportToBeginMission()
        {
            if (m_CurrentMission.MissionRespawnPoint == null)
            {
                m_CoroutineOfferTeleportToBeginMission = null;
                yield break;
            }
            
            yield return _yi;
            var playerTarget = Player.CurrentObjectPlayerControl;
            if(m_CurrentMission.MissionRespawnPoint != null)
            {
                var sqrDist = (m_CurrentMission.MissionRespawnPoint.position - playerTarget.position).sqrMagnitude;
                if (sqrDist > (50 * 50))
                {
                    ManagerUserMessages.SetMessage(_message);
                    MissionAnalyticHelper.SetTeleportWindow(WindowState.Show, UserAction.None);
                    yield return new WaitForSeconds(10.0f);
                    m_Kostyl_IgnoreMessage = true;
                    ManagerUserMessages.Hide(TypeUserMessage.TopDialog);
                    MissionAnalyticHelper.SetTeleportWindow(WindowState.Hide, UserAction.Ignore);
                    m_Kostyl_IgnoreMessage = false;
                }
            }
        }
    }
}
