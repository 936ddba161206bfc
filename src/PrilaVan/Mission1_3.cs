/*
 * Starts a minimal mission that wires completion and failure to Missioncomplete and turns traffic
 * back on. While it runs, Update checks the current target against the player position on each
 * check-timer tick. Missioncomplete marks the mission ended, clears targets and destroys this
 * object, with the same steps for success and failure.
 */
using UnityEngine;

namespace PrilaVan
{
    public class Mission1_3 : IMission
    {

        private DestinationData playerDestination = new DestinationData();

        void Start()
        {
            IsMissionEnd = true;
            StartMission();
        }

        public void StartMission()
        {
            base.StartMission();
            OnCompleteMission += Missioncomplete;
            OnMissionFaled += (o) => { Missioncomplete(false); };
            TSTrafficSpawner.I.ActiveAllCars(true, true);
            IsMissionEnd = false;
        }

        public void Missioncomplete(bool sucsess)
        {
            if (sucsess)
            {

            }
            else
            {

            }
            IsMissionEnd = true;
            ClearTarget();
            Destroy(gameObject);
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
                m_CheckTimer.SetTimerToMax();
            }
        }
    }
}
