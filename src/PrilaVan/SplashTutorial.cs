/*
 * Shows full-screen hint overlays chosen by SplashTutorialType and hands out the UI pieces that
 * the shooting lessons drive. SetOnTutorial finds the matching TextElements entry, localizes its
 * labels and shows it. It then starts looping hand or finger animations, pauses the game and hides
 * the joystick. DelaySubscribe waits 1.5 unscaled seconds before any tap can close the hint.
 * SetOffTutorial undoes each of those steps and is reached from the background or button
 * callbacks. typeTutor carries the chosen entry index from SetOnTutorial to SetOffTutorial, so a
 * hint must be opened before it is closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PrilaVan
{
    public class SplashTutorial : MonoBehaviour
    {
        /// <summary>
        /// Raised by OnMissClick on a pointer release.
        /// </summary>
        public static event Action MissClickTutorSplashScreen;

        /// <summary>
        /// Pairs a scene Text with a name; InitLanguage addresses entries by array position, not by
        /// Name.
        /// </summary>
        [Serializable]
        public class TextInfo
        {
            public string Name;
            public Text Txt;
        }

        /// <summary>
        /// One hint per type, set up in the inspector; SetOnTutorial uses the first entry whose
        /// Type matches.
        /// </summary>
        [Serializable]
        public class TextElements
        {
            public SplashTutorialType Type;
            public GameObject GO;

            /// <summary>
            /// Checked only for null: a non-null value turns on the looping hand animation, which
            /// moves the hand from the hand's own base position.
            /// </summary>
            public RectTransform HandPosition;
            /// <summary>
            /// Offset in anchored units, added to the hand's base position at the far end of each
            /// loop.
            /// </summary>
            public Vector2 HandShifting;

            public TextInfo[] Texts; //на сцене
        }

        public static SplashTutorial I;

        [SerializeField] private Text m_ForShootingTutorial;
        [SerializeField] private RectTransform m_ForShootoutTutorial;
        [SerializeField] private RectTransform m_ForShootoutTraceTutorial;
        [SerializeField] private Transform m_ParentPointsForShootoutTutorial;

        [SerializeField] private RectTransform hand; //Назначаем болванку с иконкой указательного пальца
        [SerializeField] private RectTransform m_leftFinger;
        [SerializeField] private RectTransform m_rightFinger;
        [SerializeField] private RectTransform m_TriangleForPlus;
        [SerializeField] private AnimationCurve handCurve;
        [SerializeField] private Text buttonText;
        [SerializeField] private UIPointerDownUpElements button;
        [SerializeField] private UIPointerDownUpElements m_InteractiveButtons;
        [SerializeField] private TextElements[] textElem;
        [SerializeField] private UIPointerDownUpElements m_BackGround;
        //********На сцене уже тексты и тд********//

        private int typeTutor; // переменная для проверки
        private GameObject go; // хранит ссылку на обьект потом
        /// <summary>
        /// Handle of the hand loop or the plus-triangle loop; SetOffTutorial stops it and hides the
        /// hand.
        /// </summary>
        private Coroutine crtn;
        /// <summary>
        /// Finger loops, started only for the Moving hint.
        /// </summary>
        private Coroutine crtnMove1;
        private Coroutine crtnMove2;
        /// <summary>
        /// Whether the joystick object was active when the hint opened, so SetOffTutorial shows it
        /// again only in that case.
        /// </summary>
        private bool joystickIsBeenActive;
        private Image m_BackgroundImage;
        private readonly Dictionary<RectTransform, Vector2> m_HandBases = new Dictionary<RectTransform, Vector2>();

        private void Awake()
        {
            // Only the first instance registers and hides the scene elements; a later copy removes
            // its own component.
            if (I != null)
            {
                Destroy(this);
                return;
            }

            I = this;

            // Hides the hand's parent and every hint, so nothing shows before SetOnTutorial.
            go = hand.transform.parent.gameObject;
            go.SetActive(false);

            for (int i = 0; i < textElem.Length; ++i)
                textElem[i].GO.SetActive(false);


            buttonText.text = StaticData.RUL ? "ПОНЯТНО" : "OK";
            m_ForShootingTutorial.gameObject.SetActive(false);
            m_ForShootoutTutorial.gameObject.SetActive(false);
            m_ForShootoutTraceTutorial.gameObject.SetActive(false);
            m_ParentPointsForShootoutTutorial.gameObject.SetActive(false);
            m_BackgroundImage = m_BackGround.GetComponent<Image>();
        }

        /// <summary>
        /// Used by both shooting lessons, which show, hide and move these widgets themselves.
        /// </summary>
        public Text GetShootTutorialText()
        {
            return m_ForShootingTutorial;
        }

        public RectTransform GetShootoutTutorialImage()
        {
            return m_ForShootoutTutorial;
        }

        public RectTransform GetShootoutTraceTutorialImage()
        {
            return m_ForShootoutTraceTutorial;
        }

        public Transform GetParentPointsShootout()
        {
            return m_ParentPointsForShootoutTutorial;
        }

        /// <summary>
        /// Runs from the component's inspector context menu to preview the PlusButton hint.
        /// </summary>
        [ContextMenu("Test")]
        private void Test()
        {
            SetOnTutorial(SplashTutorialType.PlusButton);
        }

        public void SetOnTutorial(SplashTutorialType type)
        {
            // -1 means no entry matched.
            typeTutor = -1;  //чек переменная для внутреннего функционала
            // Turned on before the lookup, so a type with no entry leaves the container active but
            // returns before pausing the game or touching input.
            transform.GetChild(0).gameObject.SetActive(true); //показать весь список в сцене

            for (int i = 0; i < textElem.Length; ++i) //мы проверяем че есть, или нет у нас в структуре из списка
            {
                if (textElem[i].Type == type)
                {
                    typeTutor = i;
                    break;
                }
            }

            if(typeTutor == -1) // Если по какой-то причине у нас нету в структуре типа подсказки или элементов
            {
                return;
            }

            InitLanguage(textElem[typeTutor].Texts, type);

            textElem[typeTutor].GO.SetActive(true); // Выодим наш элементы с структуры на экран

            if(textElem[typeTutor].HandPosition != null) // Если у нас на сцене есть анимация руки вывести или требуеться
            {
                hand.gameObject.SetActive(true);
                // The hand uses the entry's shift and the shared curve.
                crtn = StartCoroutine(MoveHand(textElem[typeTutor].HandShifting, hand, handCurve));
            }

            if (type == SplashTutorialType.Moving)
            {
                MissionTooltip.Instance.HideTooltip();
                // The left finger moves 40 units up and back and the right finger 100 units right
                // and back, both with linear timing because no curve is passed.
                crtnMove1 = StartCoroutine(MoveHand(new Vector2(0f, 40f), m_leftFinger));
                crtnMove2 = StartCoroutine(MoveHand(new Vector2(100f, 0f), m_rightFinger));
            }

            if(type == SplashTutorialType.PlusButton)
            {
                // Hidden while the hint is up; OnClickInteractive shows it again when button 1
                // closes the hint.
                BonusesController.Instance.PlusButton.gameObject.SetActive(false);
                // Reuses crtn, so SetOffTutorial stops this triangle loop the same way as the hand
                // loop.
                crtn = StartCoroutine(MoveHand(textElem[typeTutor].HandShifting, m_TriangleForPlus, handCurve));
            }

            // The game is paused here, so MoveHand and DelaySubscribe count UnscaledDeltaTime to
            // keep running.
            GameController.Pause(true);

            // Read before hiding, so the state from before the hint is kept.
            joystickIsBeenActive = MobileJoystick.I.gameObject.activeSelf;

            if (joystickIsBeenActive)
                MobileJoystick.I.Hide();

            StartCoroutine(DelaySubscribe(type));

            // The background and both buttons are made inert here; DelaySubscribe re-enables only
            // the one that closes this type.
            m_BackgroundImage.raycastTarget = false;

            m_InteractiveButtons.ActiveClickable(0, false);
            m_InteractiveButtons.ActiveClickable(1, false);
        }

        private IEnumerator DelaySubscribe(SplashTutorialType type)
        {
            // Counted down per frame; at 60 fps about 90 frames pass before the hint can be
            // closed.
            float timer = 1.5f;

            while (timer > 0f)
            {
                timer -= TimeManager.UnscaledDeltaTime;

                yield return null;
            }

            // NotClick and Moving close on a background release. Other types close only through a
            // button: CarSeat and CarDrive enable button 0 and PlusButton button 1.
            if (type == SplashTutorialType.NotClick || type == SplashTutorialType.Moving)
            {
                m_BackGround.Callback += OnClick;
                m_BackgroundImage.raycastTarget = true;
            }
            else
            {
                m_InteractiveButtons.Callback += OnClickInteractive;

                if (type == SplashTutorialType.CarSeat || type == SplashTutorialType.CarDrive)
                {
                    m_InteractiveButtons.ActiveClickable(0, true);
                }

                if (type == SplashTutorialType.PlusButton)
                {
                    m_InteractiveButtons.ActiveClickable(1, true);
                }
            }
        }

        /// <summary>
        /// Restores raycasts and both buttons, so disabling the overlay during the delay does not
        /// leave them inert.
        /// </summary>
        private void OnDisable()
        {
            m_BackgroundImage.raycastTarget = true;
            m_InteractiveButtons.ActiveClickable(0, true);
            m_InteractiveButtons.ActiveClickable(1, true);
        }

        /// <summary>
        /// Needs typeTutor from a SetOnTutorial call that found an entry; with -1 the first index
        /// is out of range.
        /// </summary>
        public void SetOffTutorial() 
        {
            textElem[typeTutor].GO.SetActive(false);
            if(crtn != null)
            {
                StopCoroutine(crtn);
                crtn = null;
                hand.gameObject.SetActive(false);
            }

            // Compares the entry index, not the type: only the entry stored at index 2 of textElem
            // brings back the mission tooltip and stops the finger loops.
            if(typeTutor == 2)
            {
                MissionTooltip.Instance.ShowTooltip();
                if (crtnMove1 != null)
                {
                    StopCoroutine(crtnMove1);
                    crtnMove1 = null;
                }

                if (crtnMove2 != null)
                {
                    StopCoroutine(crtnMove2);
                    crtnMove2 = null;
                }
            }

            // Unpauses before OnClickInteractive acts on the player or the plus button.
            GameController.Pause(false);

            if (joystickIsBeenActive)
                MobileJoystick.I.Show();

            // Both handlers are removed whatever the type; removing a delegate that was never
            // added does nothing.
            m_BackGround.Callback -= OnClick;
            m_InteractiveButtons.Callback -= OnClickInteractive;
            // Hides the container that SetOnTutorial turned on.
            transform.GetChild(0).gameObject.SetActive(false);
        }

        /// <summary>
        /// Loops the transform between its start position plus _shift and its start position, about
        /// 1 s each way. A curve, if given, reshapes the timing. The start position is the one of
        /// the first run, so a hint closed mid-way does not shift the next one.
        /// </summary>
        private IEnumerator MoveHand(Vector2 _shift,RectTransform _rtf,AnimationCurve _curve = null) //циклическое движение руки
        {
            float timer = 0f;
            float sign = 1f;
            float speed = 1f;
            Vector2 startPos;
            if (!m_HandBases.TryGetValue(_rtf, out startPos))
                m_HandBases[_rtf] = startPos = _rtf.anchoredPosition;
            Vector2 pos = startPos + _shift;

            while (true)
            {
                timer += TimeManager.UnscaledDeltaTime * sign * speed;

                // Clamping at each end keeps the lerp parameter in 0..1 and reverses direction, so
                // each leg takes about one unscaled second.
                if (timer > 1f)
                {
                    timer = 1f;
                    sign = -1f;
                }

                if (timer < 0f)
                {
                    timer = 0f;
                    sign = 1f;
                }
                // At timer 0 the transform sits at base plus shift, and at 1 it sits at base, so
                // the loop starts at the shifted point.
                _rtf.anchoredPosition = Vector2.Lerp(pos, startPos, _curve != null ? _curve.Evaluate(timer) : timer);

                yield return null;
            }
        }

        /// <summary>
        /// Closes on a release (state false) and ignores which element id reported it.
        /// </summary>
        private void OnClick(int id, bool state)
        {
            if (state == false)
            {
                SetOffTutorial();
            }
        }

        /// <summary>
        /// Presses are ignored; only a release acts, and the id says which interactive button was
        /// used.
        /// </summary>
        private void OnClickInteractive(int id, bool state)
        {
            if (state) return;

            switch (id)
            {
                // Closes first, then seats the player in the vehicle currently targeted.
                case 0: SetOffTutorial();
                    Player.Info.GetCarControl.SeatInVehicle(Player.Info.GetCarControl.GetTargetVehicle(), TypeOfPassengers.NoMatter);
                    break;
                case 1:
                    // Shows the plus button hidden by SetOnTutorial and sends it a press and a
                    // release, so its action runs as if it had been tapped.
                    SetOffTutorial();
                    BonusesController.Instance.PlusButton.gameObject.SetActive(true);
                    BonusesController.Instance.PlusButton.DownTrigger(0);
                    BonusesController.Instance.PlusButton.UpTrigger(0);
                    break;
                default: SetOffTutorial();
                    break;
            }
        }

        /// <summary>
        /// Only a release raises MissClickTutorSplashScreen, and only when it has subscribers.
        /// </summary>
        private void OnMissClick(int id, bool state)
        {
            if(state == false)
            {
                if (MissClickTutorSplashScreen != null)
                {
                    MissClickTutorSplashScreen();
                }
            }
        }

        /// <summary>
        /// Writes labels by fixed position: CarDrive needs at least five entries in _texts, Moving
        /// two, and CarSeat and PlusButton one. Any other type keeps the text set in the scene.
        /// When StaticData.RUL is true the Russian text is chosen, otherwise the English one.
        /// </summary>
        private void InitLanguage(TextInfo[] _texts, SplashTutorialType type)
        {
            switch (type)
            {
                case SplashTutorialType.CarSeat:
                    _texts[0].Txt.text = StaticData.RUL ? "СЕСТЬ В ТАЧКУ" : "SEAT IN CAR";
                    break;

                case SplashTutorialType.CarDrive:
                    _texts[0].Txt.text = StaticData.RUL ? "САДИСЬ В ТАЧКУ" : "SEAT IN CAR";
                    _texts[1].Txt.text = StaticData.RUL ? "ГАЗ" : "ACCELERATION";
                    _texts[2].Txt.text = StaticData.RUL ? "ТОРМОЗ" : "BRAKE";
                    _texts[3].Txt.text = StaticData.RUL ? "ВЛЕВО" : "LEFT";
                    _texts[4].Txt.text = StaticData.RUL ? "ВПРАВО" : "RIGHT";
                    break;

                case SplashTutorialType.Moving:
                    _texts[0].Txt.text = StaticData.RUL ? "ИДТИ ВПЕРЕД" : "MOVING";
                    _texts[1].Txt.text = StaticData.RUL ? "ОБЗОР" : "VIEW";
                    break;

                case SplashTutorialType.PlusButton:
                    _texts[0].Txt.text = StaticData.RUL ? "ЕСЛИ НЕ ХВАТАЕТ РЕСУРСОВ,\nВСЕГДА МОЖЕШЬ ПОПОЛНИТЬ ТАМ" : "IF YOU DON'T HAVE ENOUGH RESOURCES,\nCAN ALWAYS FILL UP THERE";
                    break;

            }
        }
    }
}
