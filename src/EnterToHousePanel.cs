/*
 * A yes/no panel at a building's door. OpenPanel shows the welcome message that
 * ControllerEnterToBuilding has registered for the type. Apply and Cancel hide the panel and then
 * raise their events, which ControllerEnterToBuilding listens to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks the player at a building's door whether to go in: apply or cancel.
/// </summary>
public class EnterToHousePanel : MonoBehaviour
{
    public static EnterToHousePanel Instance;

    [SerializeField] GameObject Panel;
    [SerializeField] Text Message;
    [SerializeField] Button ApplyButton;
    [SerializeField] Button CancelButton;

    public event Action ApplyHousePanelEvent;
    public event Action CancelHousePanelEvent;

    void Awake()
    {
        Instance = this;
        // Buttons are wired and the panel hidden in Awake, so it starts closed.
        if (ApplyButton)
            ApplyButton.onClick.AddListener(Apply);
        if (CancelButton)
            CancelButton.onClick.AddListener(Cancel);
        if (Panel)
            Panel.SetActive(false);
    }

    void OnDestroy()
    {
        // Cleared only if it still points here, so a newer panel is kept.
        if (Instance == this)
            Instance = null;
    }

    public void OpenPanel(ObjectType type, int id)
    {
        if (Message && ControllerEnterToBuilding.I)
            Message.text = ControllerEnterToBuilding.I.GetWelcomeMessage(type);
        if (Panel)
            Panel.SetActive(true);
    }

    public void Apply()
    {
        // The panel hides before the event, so handlers that open a building see it closed.
        if (Panel)
            Panel.SetActive(false);
        if (ApplyHousePanelEvent != null)
            ApplyHousePanelEvent();
    }

    public void Cancel()
    {
        if (Panel)
            Panel.SetActive(false);
        if (CancelHousePanelEvent != null)
            CancelHousePanelEvent();
    }
}
