/*
 * Walks the player through a hallway fight against the mobs in m_TutorialHallwayMobs, taken in
 * array order. StartShootoutTutorial gathers each mob's hips bone, Healther and two swipe points,
 * retrying once per frame while any of them is missing. It then points one reused marker at the
 * first mob. While the crosshair holds a target, Update blinks the attack button and shows HOLD; a
 * kill starts a looping finger swipe. Cover-system callbacks drop the killed mob when the player
 * runs and set up the next one on arrival. When the list is empty, EndTutorial releases
 * everything.
 */
using Tutorial;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
    public class NewShootoutTutorial : MonoBehaviour
    {
        public static NewShootoutTutorial I;


        /// <summary>
        /// Roots of the mobs, in the order they are fought.
        /// </summary>
        [SerializeField] private Transform[] m_TutorialHallwayMobs;
        [SerializeField] private GameObject m_TargeterPrefab;

        /// <summary>
        /// The head of the list is the current mob. IsRunning removes it after its kill, and
        /// ContinueStartTutor ends the lesson when the list is empty.
        /// </summary>
        private List<ShootOutMobsInfo> m_ListSOMI;
        /// <summary>
        /// One marker reused for every mob; it is created on first need and destroyed in
        /// EndTutorial.
        /// </summary>
        private TargeterController m_TargeterController;
        private Transform m_PointsForFinger;
        private RectTransform m_FingerRT;
        private RectTransform m_FingerTraceRT;
        private UIPointerDownUpElements m_AttackButtonPointer;
        private Sprite m_SpriteOn;
        private Sprite m_SpriteOff;
        private UnityEngine.UI.Text m_Text;        
        /// <summary>
        /// Set by PreInit, so the cached UI references are fetched only once.
        /// </summary>
        private bool init = false;
        private Coroutine initCrtn;
        private Coroutine swipeCrtn;
        private Coroutine flickCrtn;
        /// <summary>
        /// Last seen crosshair state, so Update reacts only to changes.
        /// </summary>
        private bool haveTarget;
        private bool dontHaveTarget = true;
        /// <summary>
        /// Lets IsRunning skip the first arrival callback, as its summary describes.
        /// </summary>
        private bool firstShelter = true;

        private void Awake()
        {
            // Without a prefab the component returns before claiming I.
            if (m_TargeterPrefab == null) return;
            if (I != null)
            {
                Destroy(this);
                return;
            }

            I = this;
        }

        /// <summary>
        /// Caches shared widgets from SplashTutorial and from the attack button.
        /// </summary>
        private void PreInit()
        {
            m_ListSOMI = new List<ShootOutMobsInfo>(m_TutorialHallwayMobs.Length);
            m_FingerRT = PrilaVan.SplashTutorial.I.GetShootoutTutorialImage();
            m_FingerTraceRT = PrilaVan.SplashTutorial.I.GetShootoutTraceTutorialImage();
            m_PointsForFinger = PrilaVan.SplashTutorial.I.GetParentPointsShootout();

            if (m_PointsForFinger.childCount != m_TutorialHallwayMobs.Length * 4)
            {
            }

            m_AttackButtonPointer = UIGamePanel.I.AttackButton.GetComponent<UIPointerDownUpElements>();
            m_SpriteOn = UIGamePanel.I.AttackButton.ShootOn;
            m_SpriteOff = UIGamePanel.I.AttackButton.ShootOff;
            m_Text = PrilaVan.SplashTutorial.I.GetShootTutorialText();
            m_Text.text = StaticData.RUL ? "ЗАЖМИ" : "HOLD";

            init = true;            
        }

        private bool Init()
        {
            // Cleared first, so a retried Init rebuilds the list instead of appending to a
            // half-filled one.
            m_ListSOMI.Clear();

            for (int i = 0; i < m_TutorialHallwayMobs.Length; ++i)
            {
                Animator anim = m_TutorialHallwayMobs[i].GetComponentInChildren<Animator>(true);

                if (anim == null) return false;

                ShootOutMobsInfo info = new ShootOutMobsInfo();

                // GetBoneTransform returns null for a non-humanoid rig, which counts here as not
                // ready.
                info.AIMPoints = anim.GetBoneTransform(HumanBodyBones.Hips);

                if (info.AIMPoints == null) return false;

                info.Health = m_TutorialHallwayMobs[i].GetComponentInChildren<Healther>(true);

                if (info.Health == null) return false;

                SwipeTutorialInfo pointsInfo = new SwipeTutorialInfo();

                // Finger points come in groups of four per mob, and only the first two of each
                // group are read: mob 0 uses children 0 and 1, and mob 1 uses children 4 and 5.
                pointsInfo.Start = m_PointsForFinger.GetChild(i * 4).GetComponent<RectTransform>().anchoredPosition;
                pointsInfo.End = m_PointsForFinger.GetChild(i * 4 + 1).GetComponent<RectTransform>().anchoredPosition;
               
                info.Points = pointsInfo;

                m_ListSOMI.Add(info);
            }

            // Subscribed only after all mobs are ready, so failed attempts add no handler.
            NewCoverSystem.Instance.OnRunning += IsRunning;

            return true;
        }

        /// <summary>
        /// Disabling the component ends the lesson and frees the marker and the subscriptions.
        /// </summary>
        private void OnDisable()
        {
            EndTutorial();
        }

        public void StartShootoutTutorial()
        {
            if (!init)
                PreInit();

            // A failed attempt hands over to TryInit, which retries one frame at a time.
            if (!Init())
            {
                initCrtn = StartCoroutine(TryInit());
                return;
            }

            ContinueStartTutor();
        }

        private IEnumerator TryInit()
        {
            int tryCount = 0;

            while (true)
            {
                ++tryCount;

                if (!Init())
                {
                    // Gives up after the 101st failed try inside the coroutine, about 100 frames,
                    // without starting the lesson.
                    if (tryCount > 100)
                    {
                        yield break;
                    }

                    yield return null;
                }
                else
                {
                    ContinueStartTutor();
                    initCrtn = null;
                    yield break;
                }        
            }
        }

        private void ContinueStartTutor()
        {
            // Reached with an empty list after IsRunning has removed the last mob.
            if (m_ListSOMI.Count <= 0)
            {
                EndTutorial();
                return;
            }                      

            if (m_TargeterController == null)
            {
                GameObject obj = Instantiate(m_TargeterPrefab);

                if (obj == null) return;

                m_TargeterController = obj.GetComponent<TargeterController>();

                if (m_TargeterController == null) return;

                // Set up only once; later mobs only retarget it.
                m_TargeterController.transform.SetParent(ImageViewer.I.Places[1].transform, false);                
                m_TargeterController.SetImageAnimation(false);
                m_TargeterController.combatCam = FreeLookCam.I.cam;
            }

            m_TargeterController.target = m_ListSOMI[0].AIMPoints.gameObject;
            m_TargeterController.highlighted = true;

            // Re-enables crosshair tracking in Update, which stays suspended until the first target
            // is set and from a kill until the next one.
            dontHaveTarget = false;

            // OnDeath is subscribed only on the head, so TargetIsDead refers to m_ListSOMI[0].
            m_ListSOMI[0].Health.OnDeath += TargetIsDead;
        }

        private void TargetIsDead(GameObject _go)
        {
            m_ListSOMI[0].Health.OnDeath -= TargetIsDead;
            m_TargeterController.highlighted = false;
            // A kill stops crosshair tracking until ContinueStartTutor sets the next mob.
            dontHaveTarget = true;
            m_FingerRT.gameObject.SetActive(true);
            m_FingerRT.anchoredPosition = m_ListSOMI[0].Points.Start;                     
            // Runs until IsRunning(true) or EndTutorial stops it; the dead mob stays at the head
            // of the list until then.
            swipeCrtn = StartCoroutine(Swipe(m_ListSOMI[0].Points));

            if (flickCrtn != null)
            {
                StopCoroutine(flickCrtn);
                flickCrtn = null;
                m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOff);
                m_Text.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// One pass moves the finger from Start to End over about one second of
        /// TimeManager.TimeDeltaTime; at timer 0.25 it sits a quarter of the way. At the end it
        /// waits 0.5 s with timer reset to 0, so the next frame puts it back at Start.
        /// </summary>
        private IEnumerator Swipe(SwipeTutorialInfo _sti)
        {
            float timer = 0f;
            float speed = 1f;
            YieldInstruction wait = new WaitForSeconds(0.5f);

            while (true)
            {
                timer += TimeManager.TimeDeltaTime * speed;

                if (timer >= 1f)
                {
                    timer = 0f;

                    yield return wait;
                }

                m_FingerRT.anchoredPosition = Vector2.Lerp(_sti.Start, _sti.End, timer);

                yield return null;
            }
        }

        /// <summary>
        /// The first OnRunning callback is ignored when it is the arrival at the start cover; a start
        /// retried by TryInit may come after that arrival, and then its first callback is a run.
        /// running=true drops the finished mob, and false (arrived) sets up the next one.
        /// </summary>
        private void IsRunning(bool state)
        {
            if (firstShelter)
            {
                firstShelter = false;
                if (!state) return;
            }

            if (state)
            {
                if (swipeCrtn != null)
                {
                    StopCoroutine(swipeCrtn);
                    m_FingerRT.gameObject.SetActive(false);
                    swipeCrtn = null;
                }

                // The guard keeps a run that comes after the list is already empty from throwing.
                if (m_ListSOMI.Count > 0)
                    m_ListSOMI.RemoveAt(0);
                
            }
            else
            {
                // Arrival at cover aims the marker at the new head, or ends the lesson if none is
                // left.
                ContinueStartTutor();
            }
        }

        /// <summary>
        /// Same blink as the street shooting lesson: on at the start, off after about one second of
        /// TimeManager.TimeDeltaTime, on again after two.
        /// </summary>
        private IEnumerator Flick()
        {
            float timer = 0f;
            float sign = 1f;

            m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOn);            

            while (true)
            {
                timer += TimeManager.TimeDeltaTime * sign;

                if (timer >= 1f)
                {
                    timer = 1f;
                    sign = -1f;
                    m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOff);
                }

                if (timer <= 0f)
                {
                    timer = 0f;
                    sign = 1f;
                    m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOn);
                }

                yield return null;
            }
        }

        /// <summary>
        /// Also reached from OnDisable, possibly before PreInit has run, hence the null checks on
        /// the list, the cover system, the button and the label.
        /// </summary>
        private void EndTutorial()
        {
            dontHaveTarget = true;

            // Only the head of the list holds TargetIsDead.
            if (m_ListSOMI != null && m_ListSOMI.Count > 0)
                m_ListSOMI[0].Health.OnDeath -= TargetIsDead;
            
            if (NewCoverSystem.Instance != null)
                NewCoverSystem.Instance.OnRunning -= IsRunning;

            if (m_TargeterController != null)
            {
                if (m_TargeterController.gameObject != null)
                {
                    Destroy(m_TargeterController.gameObject);
                }
            }

            // Cleared even when Destroy was skipped, so a later start builds a fresh marker.
            m_TargeterController = null;

            if (swipeCrtn != null)
            {
                StopCoroutine(swipeCrtn);
                swipeCrtn = null;
            }

            if (initCrtn != null)
            {
                StopCoroutine(initCrtn);
                initCrtn = null;
            }

            if (flickCrtn != null)
            {
                StopCoroutine(flickCrtn);
                flickCrtn = null;

                if (m_AttackButtonPointer != null)
                    m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOff);

                if (m_Text != null)
                    if (m_Text.gameObject != null)
                        m_Text.gameObject.SetActive(false);
            }

            // A copy that destroys itself in Awake leaves the live instance in I.
            if (I == this)
                I = null;
        }

        /// <summary>
        /// Reacts only to changes in the crosshair state, and only while a mob is the active
        /// target.
        /// </summary>
        private void Update()
        {
            if (dontHaveTarget) return;           

            bool hasTarget = PlayerCrosshair.Instance.HAS_TARGET;

            if (hasTarget && !haveTarget)
            {
                haveTarget = true;

                if (m_TargeterController != null)
                {
                    m_TargeterController.highlighted = false;
                    // The marker's image animation is off while the crosshair holds the target and
                    // comes back on when it is lost.
                    m_TargeterController.SetImageAnimation(false);
                }

                // Guard so that a blink already running is not started twice.
                if (flickCrtn == null)
                {
                    flickCrtn = StartCoroutine(Flick());
                    m_Text.gameObject.SetActive(true);
                }      
            }

            if (!hasTarget && haveTarget)
            {
                haveTarget = false;

                if (m_TargeterController != null)
                {
                    m_TargeterController.highlighted = true;
                    m_TargeterController.SetImageAnimation(true);
                }
                          
                   
                if (flickCrtn != null)
                {
                    StopCoroutine(flickCrtn);
                    flickCrtn = null;
                    m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOff);
                    m_Text.gameObject.SetActive(false);
                }

            }
        }

        ///********************Данные*********************///

        private class ShootOutMobsInfo
        {
            /// <summary>
            /// Hips bone that the marker follows; Health raises the OnDeath that advances the
            /// lesson, and Points holds this mob's swipe ends.
            /// </summary>
            public Transform AIMPoints;
            public Healther Health;
            public SwipeTutorialInfo Points;
        }

        /// <summary>
        /// Start and End are the anchored finger positions read from the scene points.
        /// </summary>
        private class SwipeTutorialInfo 
        {
            public Vector2 Start;
            public Vector2 End;

            public Vector2 StartTrace;
            public float StartTraceWidth;
            public float StartTraceAngle;

            public float EndTraceX;
        }
    }

}
