/*
 * Runs a crane mission in which two containers are picked up and lowered onto delivery triggers.
 * Crane pickups, player vehicle entries and, on a repeating timer, both container positions are
 * passed to the current task's Check as data objects. The task list and the timer come from the
 * IMission base. Container 2 counts only after container 1 is delivered. A failed mission destroys
 * its own GameObject, and OnDestroy then removes the outside handlers.
 */
using UnityEngine;

namespace PrilaVan
{
    public class CraneMission : IMission
    {
        [SerializeField] MyCrane m_Crane;

        [SerializeField] Transform m_Container1;
        [SerializeField] Transform m_Container2;

        [SerializeField] GameObject Trigger1;
        [SerializeField] GameObject Trigger2;

        VehicleInfo m_VehCrane;

        bool m_Container1Capture = false;
        bool m_Container1Delivered = false;

        bool m_Container2Capture = false;
        bool m_Container2Delivered = false;

        void Start()
        {
            IsMissionEnd = true;
            StartMission();
        }

        public void StartMission()
        {
            base.StartMission();
            IsMissionEnd = false;
            // OnDestroy removes the handlers attached here; InVeh is also removed on success.
            m_Crane.OnPickedUp += PikedUp;
            OnCompleteMission += Missioncomplete;
            PlayerController.I.VehicleControl.InVeh += OnSeatTarget;
        }

        // The player's vehicle events and the crane outlive the mission, however it ends.
        void OnDestroy()
        {
            PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
            m_Crane.OnPickedUp -= PikedUp;
        }

        public void OnSeatTarget(VehicleInfo veh)
        {
            var seat = GetCurrentTarget();
            if (seat != null)
            {
                seat.Check(new GetInData(veh));
            }
        }

        public void Missioncomplete(bool sucsess)
        {
            // Success returns the camera to the character, stops listening for vehicle entries and
            // reports mission 3 to the mission controller. Failure clears the target and destroys
            // this object instead.
            if (sucsess)
            {
                FreeLookCam.I.PositionCameraToChar();
                PlayerController.I.VehicleControl.InVeh -= OnSeatTarget;
                MiniKostilMissionController.I.COMPLETE_MISSION(3);
                IsMissionEnd = true;
            }
            else
            {
                IsMissionEnd = true;
                ClearTarget();
                Destroy(gameObject);
            }
        }

        public void Drop1()
        {
            // Marks the delivery, hides the trigger and fixes the container at the trigger's
            // position before the crane lets go. Drop2 does the same for container 2.
            m_Container1Delivered = true;
            Trigger1.SetActive(false);
            // Made kinematic so physics no longer moves the container from where it is placed.
            m_Container1.GetComponent<Rigidbody>().isKinematic = true;
            m_Container1.position = Trigger1.transform.position;
            m_Crane.Drop();
        }

        public void Drop2()
        {
            m_Container2Delivered = true;
            Trigger2.SetActive(false);
            m_Container2.GetComponent<Rigidbody>().isKinematic = true;
            m_Container2.position = Trigger2.transform.position;
            m_Crane.Drop();
        }

        public bool Container1Capture()
        {
            return m_Container1Capture;
        }

        public bool Container2Capture()
        {
            return m_Container2Capture;
        }

        void PikedUp(Transform target)
        {
            // Container 1 is the first task's target; container 2 counts once container 1 is
            // delivered.
            if (!m_Container1Delivered && target == m_Tasks[0].Target())
            {
                m_Container1Capture = true;
                Trigger1.SetActive(true);
            }
            if (m_Container1Delivered && target == m_Container2)
            {
                m_Container2Capture = true;
                Trigger2.SetActive(true);
            }

            var SW = GetCurrentTarget();
            // Every pickup is also reported to the current task, if there is one.
            if (SW != null)
                SW.Check(new TakeCargoData(target));
        }
        


        void Update()
        {
            // Once the mission has ended, no more position checks are sent.
            if (IsMissionEnd) return;
            if (m_CheckTimer.Tick())
            {
                var SW = GetCurrentTarget();
                if (SW != null)
                {
                    SW.Check(new DeliverCargoData(m_Container1.position));
                    SW.Check(new DeliverCargoData(m_Container2.position));
                }

                // Restarts the timer, so positions are sent once per timer period rather than
                // every frame.
                m_CheckTimer.SetTimerToMax();
            }
        }
    }
}
