/*
 * Runs a shooting lesson over a fixed list of destructible vehicles, one target at a time.
 * StartShootingTutorial blocks targeting on every vehicle under the equipment parent except the
 * current one. It puts a marker over each tutorial object, fixes the camera and hides movement
 * input. Update watches the player's crosshair; while it holds a target, the HOLD label shows and
 * the attack button blinks. Each death advances both parallel lists by one. After the last death,
 * EndThisTutorial restores input and camera, unblocks every vehicle and opens the Moving hint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewShootingTutorial : MonoBehaviour
{
    /// <summary>
    /// Raised by ShootAtTask when the static kill count reaches 1; the next event fires at 2, and
    /// no event fires at any higher count.
    /// </summary>
    public static event Action PlayerDestroyFirstTech;
    public static event Action PlayerDestroySecondTech;
    /// <summary>
    /// Raised at the end of EndThisTutorial, after the Moving hint has been opened.
    /// </summary>
    public static event Action PlayerTutorMove;

    public static NewShootingTutorial I;
    

    /// <summary>
    /// Index 0 is the current target. ShootAtTask removes it when it dies, so the list shrinks to
    /// empty as the lesson advances.
    /// </summary>
    [SerializeField] private List<CarLife> m_TutorialObjects;
    [SerializeField] private Transform m_ParentEquipment;
    [SerializeField] private GameObject m_TargeterPrefab;

    private UIPointerDownUpElements m_AttackButtonPointer;
    /// <summary>
    /// Markers are created in the same order as m_TutorialObjects, so index 0 of both lists refers
    /// to the same vehicle.
    /// </summary>
    private List<TargeterController> m_TargController;
    private CarDetails[] m_CarDet;
    /// <summary>
    /// Set once the last target dies, so Update no longer touches the HOLD label or the button.
    /// </summary>
    private bool m_Complete;
    /// <summary>
    /// Last seen crosshair state, so Update reacts only to changes and not on every frame.
    /// </summary>
    private bool m_HaveTarget;
    private UnityEngine.UI.Text m_Text;
    private Sprite m_SpriteOn;
    private Sprite m_SpriteOff;
    private Coroutine m_FlickCoroutine;
    private PrilaVan.ElectroMission em;
    /// <summary>
    /// Static, so the count is shared by all instances and outlives this component; it picks which
    /// kill event fires.
    /// </summary>
    private static int countDestroyTech;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this);
            return;
        }

        I = this;
    }

    private void Start()
    {
        if (m_ParentEquipment != null && m_ParentEquipment.childCount > 0)
        {
            // Includes inactive children; the field stays null when the parent is unset or has no
            // children.
            m_CarDet = m_ParentEquipment.GetComponentsInChildren<CarDetails>(true);
        }

        m_TargController = new List<TargeterController>(m_TutorialObjects.Count);
        m_Text = PrilaVan.SplashTutorial.I.GetShootTutorialText();
        m_Text.text = StaticData.RUL ? "ЗАЖМИ" : "HOLD";
        m_AttackButtonPointer = UIGamePanel.I.AttackButton.GetComponent<UIPointerDownUpElements>();
        m_SpriteOn = UIGamePanel.I.AttackButton.ShootOn;
        m_SpriteOff = UIGamePanel.I.AttackButton.ShootOff;        

        // Kept off until StartShootingTutorial, so Update does not poll the crosshair before the
        // lesson begins.
        enabled = false;
    }

    public void StartShootingTutorial(PrilaVan.ElectroMission _em)
    {
        em = _em;

        // Blocks every vehicle first, then unblocks the first tutorial object, so only the current
        // target is left unblocked.
        for (int i = m_CarDet.Length - 1; i >= 0; --i)
            m_CarDet[i].BlockHowTarget = true;

        m_TutorialObjects[0].GetComponent<CarDetails>().BlockHowTarget = false;

        m_TutorialObjects[0].OnDeath += ShootAtTask;

        for (int i = 0; i < m_TutorialObjects.Count; ++i)
        {
            GameObject obj = Instantiate(m_TargeterPrefab);

            if (obj != null)
            {
                // Parented without keeping the world position, so the marker takes the UI layout
                // of that place.
                obj.transform.SetParent(ImageViewer.I.Places[1].transform, false); 

                m_TargController.Add(obj.GetComponent<TargeterController>());
                
                m_TargController[i].combatCam = FreeLookCam.I.cam;
                // The marker follows the object's first child rather than its root.
                m_TargController[i].target = m_TutorialObjects[i].transform.GetChild(0).gameObject;                
            }
        }

        m_TargController[0].highlighted = true;

        // Direction from the player to the second tutorial object: player at (0,0,0) and object at
        // (10,0,5) give (10,0,5). This needs at least two tutorial objects.
        FreeLookCam.I.LookAtDirection = -Player.Info.TF.position + m_TutorialObjects[1].transform.position;
        FreeLookCam.I.SetMode(CameraState.FixedDirection);
        FreeLookCam.I.LookAt(m_TutorialObjects[1].transform);

        MobileJoystick.I.Hide();
        TouchPad.I.Active(false);

        // Update is turned on only after the markers exist, because it indexes
        // m_TargController[0].
        enabled = true;
    }

    private void Update()
    {
        if (m_Complete) return;

        bool hasTarget = PlayerCrosshair.Instance.HAS_TARGET;

        // The crosshair has just found a target: the marker's highlight is dropped and the HOLD
        // prompt starts blinking.
        if (hasTarget && !m_HaveTarget)
        {
            m_HaveTarget = true;
            m_TargController[0].highlighted = false;
            m_Text.gameObject.SetActive(true);
            m_FlickCoroutine = StartCoroutine(Flick());
        }

        // The crosshair has just lost its target: the highlight comes back and the blink stops,
        // with the button left on its off sprite rather than wherever the blink was.
        if (!hasTarget && m_HaveTarget)
        {
            m_HaveTarget = false;

            if (m_TargController.Count > 0)
            {
                m_TargController[0].highlighted = true;
                m_Text.gameObject.SetActive(false);

                if (m_FlickCoroutine != null)
                {
                    StopCoroutine(m_FlickCoroutine);
                    m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOff);
                    m_FlickCoroutine = null;
                }
            }
        }
    }

    /// <summary>
    /// timer ramps from 0 to 1 and back on TimeManager.TimeDeltaTime, and the sprite switches at
    /// each end: on at the start, off after about one second, on again after about two.
    /// </summary>
    private IEnumerator Flick()
    {
        float timer = 0f;
        float sign = 1f;

        m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOn);
                
        while (true)
        {
            timer += sign * TimeManager.TimeDeltaTime;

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
    /// Attached only to the head of m_TutorialObjects, so each death removes exactly the current
    /// entry from both lists before the handler moves to the next one.
    /// </summary>
    private void ShootAtTask(GameObject _go)
    {     
        countDestroyTech++;
        m_TutorialObjects[0].OnDeath -= ShootAtTask;
        m_TutorialObjects.RemoveAt(0);
        Destroy(m_TargController[0].gameObject);
        m_TargController.RemoveAt(0);

        if (m_TargController.Count > 0)
        {
            m_TargController[0].highlighted = true;
        }

        if (m_TutorialObjects.Count > 0)
        {
            m_TutorialObjects[0].OnDeath += ShootAtTask;
            m_TutorialObjects[0].GetComponent<CarDetails>().BlockHowTarget = false;
        }
        else
        {
            // The last target is gone: tracking stops and the prompt and the blink are cleared
            // before control is restored.
            m_Complete = true;

            if (m_FlickCoroutine != null)
            {
                StopCoroutine(m_FlickCoroutine);
                m_AttackButtonPointer.SetTriggerSprite(0, m_SpriteOff);
                m_FlickCoroutine = null;
            }

            m_Text.gameObject.SetActive(false);
            // Waits one second before restoring control; Invoke looks the method up by name, so
            // the string must match EndThisTutorial.
            Invoke("EndThisTutorial", 1f);
        }

        if (countDestroyTech == 1)
        {
            if (PlayerDestroyFirstTech != null)
                PlayerDestroyFirstTech();
        }
        else if (countDestroyTech == 2)
        {
            if (PlayerDestroySecondTech != null)
                PlayerDestroySecondTech();
        }
    }

    /// <summary>
    /// Undoes StartShootingTutorial: unblocks all vehicles, returns input and the player-driven
    /// camera, then calls em.TurnOnZed.
    /// </summary>
    private void EndThisTutorial()
    {
        for (int i = m_CarDet.Length - 1; i >= 0; --i)
            m_CarDet[i].BlockHowTarget = false;

        enabled = false;
        // Input comes back before SetOnTutorial, which records whether the joystick object is
        // active in order to restore it when the hint closes.
        TouchPad.I.Active(true);
        MobileJoystick.I.Show();
        FreeLookCam.I.SetMode(CameraState.HANDLE);

        em.TurnOnZed();

        PrilaVan.SplashTutorial.I.SetOnTutorial(PrilaVan.SplashTutorialType.Moving);

        if (PlayerTutorMove != null)
            PlayerTutorMove();
    }
}
