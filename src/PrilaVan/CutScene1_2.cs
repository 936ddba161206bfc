/*
 * Stages a police chase cutscene. Start clears traffic and police spawning, teleports the player,
 * takes car controllers for a truck and two police cars, builds four timers and starts a
 * coroutine. That coroutine hooks the police cars' death events and starts their alarms. Update
 * jitters the camera while the shooter has a target and lets the timers steer, release and brake
 * the cars. A police car's death shakes the camera, plays an explosion and stops that car's alarm.
 * OnEnd resumes police spawning and resets the wanted level.
 */
using UnityEngine;
using System.Collections;

namespace PrilaVan
{
    public class CutScene1_2 : MonoBehaviour
    {
        [SerializeField]
        private Transform m_PlayerPosition;
        [SerializeField]
        private IObjectForWaypoint m_Truck;
        [SerializeField]
        private IObjectForWaypoint m_Police1;
        [SerializeField]
        private IObjectForWaypoint m_Police2;
        [SerializeField]
        private IObjectForWaypoint m_Zed;
        [SerializeField]
        private float m_GoForward = 7f;
        [SerializeField]
        private float m_StopDelay = 5f;
        [SerializeField]
        private float m_PoliceRazvorot = 3f;
        [SerializeField]
        private float m_StopPolice = 7f;

        [SerializeField]
        private AudioSource Explosion;
        [SerializeField]
        private AudioSource Alarm;
        [SerializeField]
        private AudioSource Alarm2;

        private ZedShootCops m_ZedShootCops;
        private Vector3 lastPosition;
        private bool startshake;
        private MasterTimer m_Timer;
        private MasterTimer m_TimerPolice;
        private MasterTimer m_TimerForward;
        private MasterTimer m_TimerStopPolice;
        /// <summary>
        /// Index 0 is the truck, 1 and 2 the police cars; StopPlayer, PoliceRazvorot and GoForward
        /// all act on index 0, StopAll only on 1 and 2.
        /// </summary>
        private GtaStyleCarController[] gta = new GtaStyleCarController[3];

        public static event System.Action CutsceneCops;
        private void Start()
        {
            TSTrafficSpawner.I.ActiveAllCars(false, true);
            FMPoliceController.SpawnStopAll(true);
            FMPoliceTraffic.StopSpawn(true);
            FMPoliceController.AllDespawn();
            FMPoliceTraffic.DespawnAll();
            Tutorial.CharacterHelper.Teleport(m_PlayerPosition);
            gta[0] = m_Truck.Get().GetComponent<GtaStyleCarController>();
            gta[1] = m_Police1.Get().GetComponent<GtaStyleCarController>();
            gta[2] = m_Police2.Get().GetComponent<GtaStyleCarController>();
            // Each timer gets its serialized seconds for both of its first two values; defaults
            // are 5, 3, 7 and 7.
            m_Timer = new MasterTimer(m_StopDelay, m_StopDelay, 1);
            m_TimerPolice = new MasterTimer(m_PoliceRazvorot, m_PoliceRazvorot, 1);
            m_TimerForward = new MasterTimer(m_GoForward, m_GoForward, 1);
            m_TimerStopPolice = new MasterTimer(m_StopPolice, m_StopPolice, 1);
            StartCoroutine(SwitchTarget());
            if (CutsceneCops != null)
                CutsceneCops();
        }

        private void Police2_OnDeath(GameObject obj)
        {
            StartShakeFire(15);
            // A spatialBlend of 0 plays the explosion as 2D sound, so its volume does not depend
            // on distance.
            Explosion.spatialBlend = 0f;
            Explosion.PlayOneShot(Explosion.clip);
            Alarm.Stop();
        }

        private void Police1_OnDeath(GameObject obj)
        {
            StartShakeFire(15);
            Explosion.spatialBlend = 0f;
            Explosion.PlayOneShot(Explosion.clip);
            Alarm2.Stop();
        }

        public void StartShakeFire(int shakeAmount)
        {
            StartCoroutine(ShakeFire(shakeAmount));
        }

        /// <summary>
        /// Offsets are scaled by shakeAmount: with 15, each axis moves up to 15 * 0.01 = 0.15 from
        /// the saved position, for 15 frames, before the position is restored.
        /// </summary>
        public IEnumerator ShakeFire(int shakeAmount)
        {
            Vector3 curpos = CutSceneCamera.I.TF.localPosition;
            for (int i = 0; i < shakeAmount; i++)
            {
                Vector3 vec = Vector3.zero;
                vec.x = (float)MasterScript.rand.NextDouble() * 2 - 1;
                vec.y = (float)MasterScript.rand.NextDouble() * 2 - 1;
                vec.z = (float)MasterScript.rand.NextDouble() * 2 - 1;
                CutSceneCamera.I.TF.localPosition = curpos + shakeAmount * vec * 0.01f;
                yield return null;
            }
            CutSceneCamera.I.TF.localPosition = curpos;
        }

        private System.Collections.IEnumerator SwitchTarget()
        {
            // The Zed and police objects are read one frame after Start; the shooter's target is
            // cleared first.
            yield return null;
            m_ZedShootCops = m_Zed.Get().GetComponent<ZedShootCops>();
            m_ZedShootCops.FightTarget = null;
            CarLife police1Life = m_Police1.Get().GetComponent<CarLife>();
            police1Life.OnDeath += Police1_OnDeath;
            CarLife police2Life = m_Police2.Get().GetComponent<CarLife>();
            police2Life.OnDeath += Police2_OnDeath;

            Alarm.Play();
            // The second alarm starts 0.2 s after the first.
            yield return new WaitForSeconds(0.2f);
            Alarm2.Play();
        }

        public void StopPlayer()
        {
            gta[0].CanControl = false;
            // The truck loses control input and gets a brake input of 40.
            gta[0].brakeInput = 40;
        }

        public void StopAll()
        {
            for (int i = 1; i < gta.Length; i++)
            {
                gta[i].CanControl = false;
                gta[i].brakeInput = 40;
            }
        }

        public void PoliceRazvorot()
        {
            // The front-left wheel collider is turned to 40 and DontTouchCurSteerAngle is set,
            // keeping that angle applied.
            gta[0].p_FrontLeft.WC.steerAngle = 40;
            gta[0].DontTouchCurSteerAngle = true;
        }

        public void OnEnd()
        {
            FMPoliceController.SpawnStopAll(false);
            FMPoliceTraffic.StopSpawn(false);
            ControllerMiscPolice.I.MaxStar = ControllerMiscPolice.StarsCount;
            ControllerMiscPolice.I.MinStar = 0;
            ControllerMiscPolice.I.Stars = 0;
        }

        public void GoForward()
        {
            gta[0].p_FrontLeft.WC.steerAngle = 40;
            gta[0].DontTouchCurSteerAngle = true;
            gta[0].CanControl = true;
        }

        private void Update()
        {
            // Each shaking frame first returns the camera to the position saved before shaking,
            // then adds a new x offset of up to ±0.05, so offsets never add up. Frames without a
            // target save the current position as the new base.
            if (startshake)
                CutSceneCamera.I.TF.localPosition = lastPosition;
            if (m_ZedShootCops != null && m_ZedShootCops.FightTarget != null)
            {
                Vector3 vec = Vector3.zero;
                vec.x = ((float)(MasterScript.rand.NextDouble() * 2.0 - 1.0)) * 0.05f;
                CutSceneCamera.I.TF.localPosition += 1f * vec;
                startshake = true;
            }
            else
            {
                lastPosition = CutSceneCamera.I.TF.localPosition;
                startshake = false;
            }

            if (m_TimerPolice != null && m_TimerPolice.Tick())
            {
                PoliceRazvorot();
            }

            // Because of else-if, m_Timer is only ticked in frames where m_TimerForward.Tick()
            // returns false.
            if (m_TimerForward != null && m_TimerForward.Tick())
            {
                GoForward();
            }
            else if (m_Timer != null && m_Timer.Tick())
            {
                StopPlayer();
            }

            if (m_TimerStopPolice != null && m_TimerStopPolice.Tick())
            {
                StopAll();
            }
        }
    }
}
