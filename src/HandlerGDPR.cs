using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Consent to personalised ads. The first start shows the panel with its accept and decline
/// buttons; the answer is kept in PlayerPrefs, so later starts go on without asking.
/// </summary>
public class HandlerGDPR : MonoBehaviour
{
    const string GDPRKey = "GDPR";

    /// <summary>
    /// 1 when consent is given, 0 when it is declined, -1 while it is not known.
    /// </summary>
    public static int GDPR = -1;

    /// <summary>
    /// Fires once consent is known: after the answer on the panel, or at Start when it was kept.
    /// </summary>
    public event Action FirstSetGDPR;

    [SerializeField] GameObject panel;
    [SerializeField] Button acceptButton;
    [SerializeField] Button declineButton;

    private void Awake()
    {
        acceptButton.onClick.AddListener(() => SetGDPR(1));
        declineButton.onClick.AddListener(() => SetGDPR(0));
    }

    // Start runs after every Awake, so the listeners subscribed there hear the kept answer.
    private void Start()
    {
        GDPR = PlayerPrefs.GetInt(GDPRKey, -1);
        if (GDPR == -1)
        {
            panel.SetActive(true);
            Debug.Log("GDPR: consent panel shown");
        }
        else
        {
            FirstSetGDPR?.Invoke();
        }
    }

    void SetGDPR(int value)
    {
        GDPR = value;
        PlayerPrefs.SetInt(GDPRKey, value);
        PlayerPrefs.Save();
        panel.SetActive(false);
        Debug.Log(value == 1 ? "GDPR: consent given" : "GDPR: consent declined");
        FirstSetGDPR?.Invoke();
    }
}
