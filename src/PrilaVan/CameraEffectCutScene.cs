/*
 * Plays a camera cutscene by stepping a dedicated cutscene camera through a list of control
 * points. Start fills in missing cameras from their singletons and, when enabled, subscribes the
 * hide and restore handlers and schedules StartCutScene after the start delay. Each point waits
 * its own delay, is placed by SetCameraFromPointData, and is then eased toward in Update until its
 * Commit time runs out. After that its OnEnd runs and the next point is taken. When the list is
 * used up, EndCutscene shows the game UI again and RestoreGameAfterCutscene hands control back to
 * the main camera and the player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrilaVan
{
    public class CameraEffectCutScene : MonoBehaviour
    {
        /// <summary>
        /// Raised by StartCutScene before the game UI panel is hidden. HideGameForCutscene is added
        /// to it in InitKostil.
        /// </summary>
        public event Action StartCutscene;
        [Tooltip("False may be not an option, think what are you doing")]
        [SerializeField]
        private bool m_IsStart = true;

        /// <summary>
        /// The initializer subscribes the UI panel reactivation first, so once InitKostil appends
        /// RestoreGameAfterCutscene, ending shows the panel before the cameras and player are
        /// restored.
        /// </summary>
        public event Action EndCutscene = () => UIGamePanel.I.gameObject.SetActive(true);
        
        /// <summary>
        /// Multiplies the per-frame easing factor in ManualUpdate; larger values close the gap to
        /// each point faster.
        /// </summary>
        [SerializeField] private float m_GeneralSpeedBoost = 5f;
        [SerializeField] private float m_Delay;

        [SerializeField] private bool m_IsHidePlayer;

        [SerializeField] private Camera m_MainCamera;
        [SerializeField] private Camera m_CutSceneCamera;
        [SerializeField] private List<CameraControlPoint> m_ControlPoints;

        [SerializeField] private bool DeactiveCutsceneCamByFinish = true;
        [SerializeField] private bool ActiveMainCamByFinish = true;

        [SerializeField] float shakeRadius = 1f;

        /// <summary>
        /// Caches the cutscene camera transform and its current parent. Point placement, movement
        /// and RestoreGameAfterCutscene all use these, so this must run before the first point is
        /// set.
        /// </summary>
        private void HideGameForCutscene()//Activate some 
        {
            PlayerController.I.PlayerTarget.AI.Active(true);
            
            if (m_IsHidePlayer)//if Hide player GameObject
                PlayerController.I.PlayerTarget.GO.SetActive(false);
            
            m_CameraTF = m_CutSceneCamera.transform;
            OldPaerent = m_CameraTF.parent;
            m_CutSceneCamera.gameObject.SetActive(true);
            
            if(m_MainCamera != null)//disable main camera
                m_MainCamera.gameObject.SetActive(false);

            if (PlayerCrosshair.Instance != null)
                PlayerCrosshair.Instance.enabled = false;

            ControllerOfferEvents.Static_SetBlock(true, true);
        }
        
        private void RestoreGameAfterCutscene()//Deactivate some
        {
            PlayerController.I.PlayerTarget.AI.Active(false);
            
            if (m_IsHidePlayer)//Return to Active player GameObject
                PlayerController.I.PlayerTarget.GO.SetActive(true);

            // Follow points reparent the camera, so the parent captured at start is restored
            // before the cameras are switched.
            m_CameraTF.SetParent(OldPaerent);
            if(DeactiveCutsceneCamByFinish)//if in editor is true
                m_CutSceneCamera.gameObject.SetActive(false);//Disable Cutscene Camera
            if (ActiveMainCamByFinish && m_MainCamera != null)
                m_MainCamera.gameObject.SetActive(true);
            if (PlayerCrosshair.Instance != null)
                PlayerCrosshair.Instance.enabled = true;

            ControllerOfferEvents.Static_SetBlock(false, true);
        }

        void InitKostil()
        {
            StartCutscene += HideGameForCutscene;
            EndCutscene += RestoreGameAfterCutscene;
        }

        void OnSetNextPoint()
        {
            m_IsCameraMove = true;
            SetCameraFromPointData(curPoint);
            m_FPS = 30f > TimeManager.FPS ? TimeManager.FPS : 30f;
        }

        private void SetCameraFromPointData(CameraControlPoint point)
        {
            // Precisely snaps the camera onto the point. A Target overrides the Position rotation
            // by aiming the camera at it.
            if (point.Precisely)
            {
                if(point.Position != null)
                    m_CameraTF.position = point.Position.position;
                if (point.Target != null)
                    m_CameraTF.LookAt(point.Target.position);
                else if (point.Position != null)
                    m_CameraTF.rotation = point.Position.rotation;
            }
            // Follow parents the camera to the point's Position so it rides along with it.
            // Otherwise the camera is put back under the saved parent, undoing any follow from an
            // earlier point.
            if (point.Follow)
            {
                m_CameraTF.SetParent(point.Position);
                m_CameraTF.localPosition = Vector3.zero;
                m_CameraTF.rotation = point.Position.rotation;
            }
            else
            {
                m_CameraTF.SetParent(OldPaerent);
            }
        }


        private bool m_IsCameraMove;
        private Transform m_CameraTF;
        private float m_Timer;
        private float m_FPS;
        private int indexNextPoint = 0;
        private CameraControlPoint curPoint;
        private Transform OldPaerent;
        private Action actionForNextPoint;

        void Awake()
        {
            actionForNextPoint = OnSetNextPoint;
        }

        private void Start()
        {
            if (m_MainCamera == null && FreeLookCam.I != null)
                m_MainCamera = FreeLookCam.I.cam;

            if (m_CutSceneCamera == null && CutSceneCamera.I != null)
                m_CutSceneCamera = CutSceneCamera.I.Camera;

            // Only when m_IsStart is set does Start wire the hide and restore handlers and queue
            // the cutscene after m_Delay in scaled time; otherwise nothing plays until ForceStart.
            if (m_IsStart)
            {
                InitKostil();
                Delay(m_Delay, action: StartCutScene);
            }
        }

        /// <summary>
        /// Reruns Start only when the flag was false. Any later call finds the flag true and does
        /// nothing, so the handlers are not subscribed twice from here.
        /// </summary>
        public void ForceStart()
        {
            if (!m_IsStart)
            {
                m_IsStart = true;
                Start();
                return;
            }
        }

        /// <summary>
        /// Unity calls Start once, so setting the flag only starts playback if this runs before
        /// that call.
        /// </summary>
        public void SetAutomaticStart()
        {
            m_IsStart = true;
        }

        void SetPoint(CameraControlPoint point)
        {
            DelayFromPoint(point, actionForNextPoint);
        }

        public void StartCutScene()
        {
            StartCutscene?.Invoke();
            UIGamePanel.I.gameObject.SetActive(false);
            SetNextPoint();
        }

        /// <summary>
        /// Movement stops and the timer resets before the next point is chosen, so Update idles
        /// during that point's delay. Once the index passes the last point, the end event fires
        /// instead.
        /// </summary>
        void SetNextPoint()
        {
            m_IsCameraMove = false;
            m_Timer = 0;

            if (indexNextPoint >= m_ControlPoints.Count)
            {
                EndCutscene();
                return;
            }

            curPoint = m_ControlPoints[indexNextPoint++];
            SetPoint(curPoint);
        }

        void DelayFromPoint(CameraControlPoint point, Action action)
        {
            Delay(point.Delay, point.UnscaleTime, action);
        }

        /// <summary>
        /// A zero or negative time invokes the action at once, so a point with no delay starts
        /// moving inside the same call chain.
        /// </summary>
        void Delay(float time, bool unscaleTime = false, Action action = null)
        {
            if (time <= 0)
            {
                action?.Invoke();
                return;
            }

            TimerController.StaticAddTimer(time, action, unscaleTime);
        }

        private void EndEffect()
        {
            curPoint.OnEnd.Invoke();
            SetNextPoint();
        }

        private void Update()
        {
            ManualUpdate(Time.deltaTime);
        }

        private void ManualUpdate(float timeDelta)
        {
            // Returns while a point's delay is pending or the list is empty, so m_Timer does not
            // advance between points.
            if (m_ControlPoints.Count <= 0 || !m_IsCameraMove)
                return;

            // The easing factor grows with elapsed time. For example, with Commit 2, m_Timer 1,
            // Speed 2, a time delta of 0.02 and a boost of 5, the factor is 0.5 × 2 × 0.1 = 0.1,
            // so the camera covers 10% of the remaining gap this frame. Lerp and Slerp clamp the
            // factor to 1.
            if (curPoint.Commit > 0)
            {
                float tik = m_Timer / curPoint.Commit;
                
                if (Math.Abs(curPoint.Speed) > 0)
                    tik *= Math.Abs(curPoint.Speed);

                        tik *= TimeManager.TimeDeltaTime * m_GeneralSpeedBoost;
                        
                Vector3 moveTik = Vector3.Lerp(m_CameraTF.position, curPoint.Position.position, tik);

                if (curPoint.Shake)
                    moveTik += UnityEngine.Random.insideUnitSphere * shakeRadius;

                m_CameraTF.position = moveTik;


                             // Rotation eases with the same factor toward either the point's
                             // rotation or a look at the Target from the new position.
                             m_CameraTF.rotation = Quaternion.Slerp(m_CameraTF.rotation,
                    curPoint.Target == null
                        ? curPoint.Position.rotation
                        : Quaternion.LookRotation(curPoint.Target.position - moveTik, m_CameraTF.up), tik);
            }
            m_Timer += timeDelta;

            // With Commit of zero or less, no movement happens and the point ends on its first
            // updated frame.
            if (m_Timer >= curPoint.Commit)
            {
                EndEffect();
            }
        }
    }
}
