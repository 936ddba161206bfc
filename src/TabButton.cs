/*
 * A clickable tab that, on activation, shows its panel, switches its colour to Active and notifies
 * ButtonPressed listeners; ClosePanel reverses this.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TabButton : MonoBehaviour, IPointerClickHandler{
    public Action<TabButton> ButtonPressed;
    private Image ButtonImage;
    public GameObject Panel;
    public Color Active;
    public Color Deactive;
    private bool state = false;
    private bool init = false;

    private void Awake() {
        Init();
    }

    /// <summary>
    /// Runs once however often it is called; OnClick and ClosePanel call it too in case they run
    /// before Awake.
    /// </summary>
    public void Init() {
        if (!init) {
            init = true;
            ButtonImage = GetComponent<Image>();
            ButtonImage.color = state ? Active : Deactive;
            if (Panel != null) {
                Panel.SetActive(false);
            }
        }
    }
    public void OnClick() {
        // Clicking an already active tab does nothing, so listeners are not notified again.
        if (state) return;

        if (!init) {
            Init();
        }

        state = true;


        if (Panel != null) {
            Panel.SetActive(true);
        }

        // The listener runs after the panel is shown, letting a group controller close the other
        // tabs.
        if (ButtonPressed != null) {
            ButtonPressed.Invoke(this);
        }

        ButtonImage.color = state ? Active : Deactive;
    }

    public void ClosePanel() {
        if (!state) return;
        if (!init) {
            Init();
        }

        state = false;

        if (Panel != null) {
            Panel.SetActive(false);
        }
        ButtonImage.color = state ? Active : Deactive;

    }

    public void OnPointerClick(PointerEventData eventData) {
        OnClick();
    }
}
