using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Screen area that turns the camera. PublicMotionPoint is the drag of the last frame in inches;
/// Swipe gives a touch's whole move in pixels when it lets go.
/// </summary>
public class TouchPad : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public static TouchPad I;

    /// <summary>
    /// Size and place of the pad for each touch area: 0 beside the on-foot controls, 1 for
    /// vehicles.
    /// </summary>
    [SerializeField] private RectTransform[] Areas;

    [HideInInspector] public Vector2 PublicMotionPoint;

    public event Action<Vector2> Swipe;

    private RectTransform rect;
    private Vector2 lastPoint;
    private Vector2 downPoint;
    private Vector2 dragDelta;
    private bool isActive = true;

    public bool Dragging { get; private set; }

    private void Awake()
    {
        I = this;
        rect = GetComponent<RectTransform>();
    }

    private void Update()
    {
        float dpi = Screen.dpi > 0f ? Screen.dpi : 96f;
        PublicMotionPoint = dragDelta / dpi;
        dragDelta = TransEx.V2Zero;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isActive)
        {
            return;
        }
        Dragging = true;
        lastPoint = downPoint = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!Dragging)
        {
            return;
        }
        dragDelta += eventData.position - lastPoint;
        lastPoint = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (Dragging && Swipe != null)
        {
            Swipe(eventData.position - downPoint);
        }
        Dragging = false;
    }

    /// <summary>
    /// Off, the pad takes no touches and reports no motion.
    /// </summary>
    public void Active(bool state)
    {
        isActive = state;
        if (!state)
        {
            Dragging = false;
            dragDelta = PublicMotionPoint = TransEx.V2Zero;
        }
    }

    public void ChangeTouchArea(int id)
    {
        rect.anchoredPosition = Areas[id].anchoredPosition;
        rect.sizeDelta = Areas[id].sizeDelta;
    }
}
