using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises Slide when the player swipes the area away (a pointer released over it).
/// </summary>
public class UISlideEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public event Action Slide;

    bool pressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!pressed)
            return;
        pressed = false;
        if (Slide != null)
            Slide();
    }
}
