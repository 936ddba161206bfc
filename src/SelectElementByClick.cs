/*
 * Makes a button act as a selectable element. A click raises ActivateEvent with this element and
 * then swaps the image to ClickedSprite, while SetForeground(false) restores the sprite captured
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SelectElementByClick : MonoBehaviour {
    public event UnityAction<SelectElementByClick> ActivateEvent;

    public Button SelfButton;
    public Sprite ClickedSprite;
    public Sprite DefaultSprite;

    private void Awake()
    {
        // Falls back to the Button on the same object; if there is none, no listener is added and
        // the element stays inert.
        if (!SelfButton)
        {
            SelfButton = GetComponent<Button>();
        }

        if (SelfButton)
        {
            if (!DefaultSprite)
            {
                DefaultSprite = SelfButton.image.sprite;
            }

            SetForeground(false);
            SelfButton.onClick.AddListener(ActivateForeground);
        }
    }

    private void ActivateForeground()
    {
        // Listeners run before the clicked sprite is set, so a listener that calls
        // SetForeground(false) on this element is overridden.
        if (ActivateEvent != null) {
            ActivateEvent(this);
        }
        SetForeground(true);
    }

    public void SetForeground(bool active)
    {
        if (SelfButton && ClickedSprite)
        {
            if (active)
            {
                SelfButton.image.sprite = ClickedSprite;
            }
            else
            {
                SelfButton.image.sprite = DefaultSprite;
            }
        }
    }
}
