/*
 * Runs a chain of sub-missions in list order, with index 0 as the current one. Each goes through
 * an optional Before cutscene, then its mission object, then an optional After cutscene.
 * EndSubMission then removes it and starts the next one. A failed mission ends the chain at once
 * with false, while emptying the list raises true, on both the instance event and the static
 * event.
 */
using UnityEngine;
using System.Collections.Generic;
using Tutorial;
using House;
using System.Collections;
using System;

namespace PrilaVan
{
    public class WholeMissionController : MonoBehaviour
    {
        [SerializeField]
        private List<SubMission> m_SubMissions;

        /// <summary>
        /// Both events start with an empty handler so they can be raised without a null check.
        /// </summary>
        public event Action<bool> OnCompleteFullMission = (b) => { };

        public static event Action<bool> MissionChange = (a) => { };

        private void KickPlayer()
        {
            if (PlayerController.I == null ||
                PlayerController.I.PlayerTarget == null ||
                PlayerController.I.PlayerTarget.GetCarControl == null)
            {
                return;
            }

            if (PlayerController.I.PlayerTarget.GetCarControl.CharInVehicle)
            {
                PlayerController.I.PlayerTarget.GetCarControl.GetOutOfVehicle(MotoVisualRemove.Force, true);
            }
        }

        private void StartCurrentSubMission()
        {
            // The Before cutscene has finished by this point, so it is hidden.
            if (m_SubMissions[0].Before != null)
            {
                m_SubMissions[0].Before.gameObject.SetActive(false);
            }

            if (m_SubMissions[0].Mission != null)
            {
                m_SubMissions[0].Mission.OnCompleteMission += CompleteSubMission;
                m_SubMissions[0].Mission.OnMissionFaled += (arg) => { CompleteSubMission(false); };
                m_SubMissions[0].Mission.gameObject.SetActive(true);
            }
            else
            {
                // A link without a mission counts as succeeded right away.
                CompleteSubMission(true);
            }
        }

        private IEnumerator StartNextSubMission()
        {
            // Waits one frame, so the next link is set up outside the callback that ended the
            // previous one.
            yield return null;

            if (m_SubMissions[0].Before != null)
            {
                m_SubMissions[0].Before.SetAutomaticStart();
                m_SubMissions[0].Before.EndCutscene += StartCurrentSubMission;
                m_SubMissions[0].Before.gameObject.SetActive(true);
            }
            else
            {
                StartCurrentSubMission();
            }
        }

        private void EndSubMission()
        {
            if (m_SubMissions[0].After != null)
            {
                m_SubMissions[0].After.gameObject.SetActive(false);
            }

            m_SubMissions.RemoveAt(0);

            if (m_SubMissions.Count > 0)
            {
                StartCoroutine(StartNextSubMission());
            }
            else
            {
                OnCompleteFullMission(true);
                MissionChange(true);
            }
        }

        private void CompleteSubMission(bool sucsess)
        {
            if (sucsess)
            {
                // The player is pulled out of any vehicle on both success and failure.
                KickPlayer();

                if (m_SubMissions[0].Mission != null)
                {
                    m_SubMissions[0].Mission.gameObject.SetActive(false);
                }

                if (m_SubMissions[0].After != null)
                {
                    m_SubMissions[0].After.SetAutomaticStart();
                    m_SubMissions[0].After.EndCutscene += EndSubMission;
                    m_SubMissions[0].After.gameObject.SetActive(true);
                }
                else
                {
                    EndSubMission();
                }
            }
            else
            {
                KickPlayer();
                OnCompleteFullMission(false);
                MissionChange(false);
                // On failure the controller removes itself, leaving the remaining links unstarted.
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            // The list must hold at least one link here, since index 0 is read.
            StartCoroutine(StartNextSubMission());
        }
    }
}
