/*
 * Represents one weapon-choice button. A click on a child Button raises ClickEvent with this
 * component, and the other methods toggle its highlight image, label, raycast target, visibility
 * and alpha.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIButtonChooseWeapon : MonoBehaviour
{
    public event Action<UIButtonChooseWeapon> ClickEvent;

    public WeaponsSubTypes TypeButton;

    public Text Label;

    public Image ChooseImage;

    public Image[] Images;

    private void Awake()
    {
        // Only the first Button found among the children is wired; without one, clicks never raise
        // ClickEvent.
        Button but = GetComponentInChildren<Button>();
        if (but != null)
        {
            but.onClick.AddListener(SimulateClick);
        }
    }

    /// <summary>
    /// True while the object is inactive; setting true deactivates it.
    /// </summary>
    public bool FullDisable
    {
        set
        {
            this.gameObject.SetActive(!value);
        }
        get
        {
            return !this.gameObject.activeSelf;
        }
    }

    public void ActiveClickable(bool state)
    {
        // Only ChooseImage's raycasting is toggled; the other Images are left as they are.
        ChooseImage.raycastTarget = state;
    }
    private void SimulateClick()
    {
        if (ClickEvent != null)
            ClickEvent(this);
    }

    public void SetImage(bool state)
    {
        ChooseImage.enabled = state;
    }

    /// <summary>
    /// The label text is written only when the label is shown, and Label may be unassigned.
    /// </summary>
    public void Set(bool isLabel, bool isImage, string str)
    {
        SetImage(isImage);

        if (Label)
        {
            Label.enabled = isLabel;
            if (isLabel)
                Label.text = str;
        }
    }

    public void Active(bool status)
    {
        this.gameObject.SetActive(status);
    }

    public void AlphaActive(bool status)
    {
        Color color;
        // The inactive state dims every Image to half alpha while keeping its RGB.
        float alpha = status ? 1f : 0.5f;

        for (int i = 0; i < Images.Length; i++)
        {
            color = Images[i].color;
            color.a = alpha;
            Images[i].color = color;
        }
    }
}
