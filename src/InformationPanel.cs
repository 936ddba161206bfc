/*
 * Animates a notification banner in phases driven by Update: the centre strip slides down, its two
 * edge pieces spread apart to open it and the text appears; a non-mission panel then waits, closes
 * and slides back up. The phases share the state field and the counters dY (vertical distance
 * left) and dx (opening so far). A run begins from WAIT via StartPanel or the hasMission flag; a
 * mission panel returns to WAIT once open.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationPanel : MonoBehaviour {
    [Header("Objects:")]
    public RectTransform RightEdgeRect;
    public RectTransform LeftEdgeRect;
    public RectTransform CenterRect;
    public RectTransform AchievmentMessageRect;
    public RectTransform ParentPanelRect;
    private Text AchievmentMessageText;

    [Header("Handle:")]
    public bool isMissionPanel;
    public bool hasMission;

    private PanelState state = PanelState.WAIT;
    /// <summary>
    /// Distance each edge has moved outward; the gap between the edges grows by twice this.
    /// </summary>
    private float dx;
    private float delta;
    private float lenX;
    private float dY;
    private float sizeDeltaY;
    public float wayY = 160f;
    private float startWayY;
    private float speed = 200f;
    private float timer = 10f;
    private float length = 150f;
    private float YparentPos;
    private Vector3 leftStartPosition;
    private Vector3 rightStartPosition;
    private const float MAX_SCREEN_WIDTH = 1280;

    private void Awake() {
        AchievmentMessageText = AchievmentMessageRect.GetComponent<Text>();
        AchievmentMessageText.enabled = false;
        sizeDeltaY = CenterRect.sizeDelta.y;
        lenX = RightEdgeRect.sizeDelta.x;

        leftStartPosition = LeftEdgeRect.localPosition;
        rightStartPosition = RightEdgeRect.localPosition;
        // Integer division, so a 1280-wide screen opens each edge by 213.
        length = Screen.width / 6;
        // Slide distance scaled against a 1280-pixel reference width: wayY 160 gives 240 on a
        // 1920-wide screen.
        startWayY = wayY * (Screen.width / MAX_SCREEN_WIDTH);
    }

    private void Start() {
        if (hasMission) {
            StartPanel();
        }
    }

    private void Update() {
        // Consumed here so one request starts one run; StartPanel ignores it unless the state is
        // WAIT.
        if(hasMission) {
            StartPanel();
            hasMission = false;
        }

        if (state != PanelState.WAIT) {
            switch (state) {
                case PanelState.MOVE_APPEREANCE:

                    // Downward step, trimmed on the last frame so the total slide equals startWayY
                    // exactly: speed 200 at 0.02 s per frame steps by 4.
                    delta = -1f * speed * Time.deltaTime;
                    if (Mathf.Abs(delta) > dY) {
                        delta = -dY;
                    }
                    dY += delta;
                    CenterRect.Translate(0, delta, 0);
                    if (dY <= 0) {
                        state = PanelState.WIDENING;
                    }
                    break;

                case PanelState.SQUEEZE:
                    delta = speed * Time.deltaTime;
                    ChangeSize(delta, false);
                    if (dx <= 0) {
                        CenterRect.sizeDelta = Vector2.zero;
                        // Reloaded so the hiding slide climbs back the same distance.
                        dY = startWayY;
                        AchievmentMessageText.enabled = false;
                        state = PanelState.MOVE_HIDING;
                    }
                    break;

                case PanelState.WIDENING:
                    delta = speed * Time.deltaTime;
                    ChangeSize(delta, true);
                    if (dx >= length) {
                        AchievmentMessageText.enabled = true;

                        if (!isMissionPanel) {
                            timer = 5;
                            state = PanelState.VIEWED;
                        } else
                            state = PanelState.WAIT;
                    }
                    break;
                case PanelState.VIEWED:
                    timer -= Time.deltaTime;
                    if (timer <= 0) {
                        AchievmentMessageText.enabled = false;
                        state = PanelState.SQUEEZE;
                    }
                    break;
                case PanelState.MOVE_HIDING:
                    delta = 1f * speed * Time.deltaTime;
                    if (delta > dY) {
                        delta = dY;
                    }
                    dY -= delta;
                    CenterRect.Translate(0, delta, 0);
                    if (dY <= 0) {
                        state = PanelState.WAIT;
                    }
                    break;
                default:
                    state = PanelState.WAIT;
                    break;

            }
        }
    }
    
    /// <summary>
    /// Moves the edges dt apart or together and rebuilds the centre width from their positions
    /// minus one edge width (lenX); when closing, dt is clamped to dx so the opening stops at zero.
    /// The text rect follows at 80% of the centre size.
    /// </summary>
    private void ChangeSize(float dt, bool isWidening) {
        if (!isWidening && dt > dx) {
            dt = dx;
        }

        dx += isWidening ? dt : -dt;

        RightEdgeRect.Translate(isWidening ? dt : -dt, 0, 0);
        LeftEdgeRect.Translate(isWidening ? -dt : dt, 0, 0);

        CenterRect.sizeDelta = new Vector2(RightEdgeRect.localPosition.x - LeftEdgeRect.localPosition.x - lenX, sizeDeltaY);
        AchievmentMessageRect.sizeDelta = new Vector2(CenterRect.sizeDelta.x * 0.8f, sizeDeltaY * 0.8f);
        AchievmentMessageRect.Translate((isWidening ? dt : -dt)/2, 0, 0);
    }

    public void SetPanelState(PanelState __state) {
        state = __state;
    }

    public void SetPanelText(string text) {
        AchievmentMessageText.text = text;
    }

    /// <summary>
    /// Ignored unless in WAIT, so calls during an animation have no effect. With a parent rect the
    /// slide adds 80% of the vertical gap to it: wayY 160 and a gap of 100 at 1280 wide give (160 +
    /// 80) × 1 = 240.
    /// </summary>
    public void StartPanel() {
        if (state == PanelState.WAIT) {
            state = PanelState.MOVE_APPEREANCE;

            if (ParentPanelRect != null) {
                float delta = ParentPanelRect.localPosition.y - CenterRect.localPosition.y;
                if (delta < 0)
                    delta = -delta;

                startWayY = (wayY + delta * 0.8f) * (Screen.width / MAX_SCREEN_WIDTH);
            }

            dY = startWayY;
        }
    }

    public void RestartPanel() {
        RightEdgeRect.localPosition = rightStartPosition;
        LeftEdgeRect.localPosition = leftStartPosition;
        state = PanelState.WIDENING;
        dx = 0;
    }
}
