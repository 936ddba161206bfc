/*
 * Shows a timed text message on a single panel, reachable through the static Instance. SetText
 * activates the panel, replaces the text and restarts the hide timer, so a new message resets the
 * countdown instead of queuing behind the old one. ClosePanel stops the timer and hides the panel,
 * and it also runs when the component is disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuickMessageController : MonoBehaviour
{
    public static QuickMessageController Instance;
    public GameObject QuickMessagePanel;
    public Text MessageText;
    Coroutine ViewMessageCoroutine;
    YieldInstruction yi;

    void Awake()
    {
        Instance = this;
        if (QuickMessagePanel)
            QuickMessagePanel.SetActive(false);
    }

    void OnDisable()
    {
        ClosePanel();
    }

    public void SetText(string txt, float timer = 5)
    {
        if (QuickMessagePanel)
        {
            QuickMessagePanel.SetActive(true);
            MessageText.text = txt;
            if (ViewMessageCoroutine != null)
                StopCoroutine(ViewMessageCoroutine);
            ViewMessageCoroutine = StartCoroutine(ViewMessage(timer));
        }
    }

    IEnumerator ViewMessage(float timer)
    {
        // A zero or negative timer falls back to five seconds.
        if (timer <= 0)
            timer = 5;

        yi = new WaitForSeconds(timer);
        yield return yi;

        ClosePanel();
    }

    public void ClosePanel()
    {
        if (ViewMessageCoroutine != null)
            StopCoroutine(ViewMessageCoroutine);
        if (QuickMessagePanel)
            QuickMessagePanel.SetActive(false);
    }
}
