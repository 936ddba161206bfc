using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick. A drag from where the finger went down gives MotionPoint, each axis in -1..1;
/// letting go centres it.
/// </summary>
public class MobileJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public static MobileJoystick I;

    [SerializeField] private RectTransform Handle;
    [SerializeField] private float Radius = 100f;

    private Vector2 startPoint;

    [HideInInspector] public Vector2 MotionPoint;

    public bool IsShow
    {
        get { return gameObject.activeSelf; }
    }

    private void Awake()
    {
        I = this;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        startPoint = eventData.position;
        SetMotion(TransEx.V2Zero);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 delta = eventData.position - startPoint;
        if (delta.magnitude > Radius)
        {
            delta = delta.normalized * Radius;
        }
        SetMotion(delta);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SetMotion(TransEx.V2Zero);
    }

    private void SetMotion(Vector2 delta)
    {
        MotionPoint = delta / Radius;
        if (Handle != null)
        {
            Handle.anchoredPosition = delta;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hiding also lets go of the stick, so the character stops.
    /// </summary>
    public void Hide()
    {
        SetMotion(TransEx.V2Zero);
        gameObject.SetActive(false);
    }
}
