using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows dialog lines one after another on the dialog panel. A line stays for its time in real
/// seconds, or until Next when shown to wait for a tap. OnDialogWasShown is raised when a dialog
/// has been shown to its end.
/// </summary>
public class DialogViewer : MonoBehaviour
{
    [Serializable]
    public class RecordDialog
    {
        public string Name;
        public string Text;
        public float Time = 3f;
    }

    public static DialogViewer I;

    [SerializeField] GameObject Panel;
    [SerializeField] Text NameText;
    [SerializeField] Text DialogText;

    public event Action OnDialogWasShown;

    Coroutine showing;
    bool next;

    public bool IsDialogShow { get; private set; }

    void Awake()
    {
        I = this;
        if (Panel)
            Panel.SetActive(false);
    }

    void OnDestroy()
    {
        if (I == this)
            I = null;
    }

    public void Show(RecordDialog[] dialog, Action onEnd = null)
    {
        StartShow(dialog, false, onEnd);
    }

    public void ManualShow(string text, bool waitTap, float time)
    {
        ManualShow(new string[] { text }, waitTap, time);
    }

    public void ManualShow(string[] texts, bool waitTap, float time)
    {
        RecordDialog[] dialog = new RecordDialog[texts.Length];
        for (int i = 0; i < texts.Length; i++)
            dialog[i] = new RecordDialog() { Name = string.Empty, Text = texts[i], Time = time };
        StartShow(dialog, waitTap, null);
    }

    /// <summary>
    /// Goes on to the next line (the dialog's tap).
    /// </summary>
    public void Next()
    {
        next = true;
    }

    public void Hide()
    {
        if (showing != null)
        {
            StopCoroutine(showing);
            showing = null;
        }
        SetVisible(false);
    }

    void StartShow(RecordDialog[] dialog, bool waitTap, Action onEnd)
    {
        Hide();
        showing = StartCoroutine(Showing(dialog, waitTap, onEnd));
    }

    IEnumerator Showing(RecordDialog[] dialog, bool waitTap, Action onEnd)
    {
        SetVisible(true);
        for (int i = 0; i < dialog.Length; i++)
        {
            if (NameText)
                NameText.text = dialog[i].Name;
            if (DialogText)
                DialogText.text = dialog[i].Text;
            next = false;
            float end = UnityEngine.Time.realtimeSinceStartup + dialog[i].Time;
            while (!next && (waitTap || UnityEngine.Time.realtimeSinceStartup < end))
                yield return null;
        }
        showing = null;
        SetVisible(false);
        if (onEnd != null)
            onEnd();
        if (OnDialogWasShown != null)
            OnDialogWasShown();
    }

    void SetVisible(bool state)
    {
        IsDialogShow = state;
        if (Panel)
            Panel.SetActive(state);
    }
}
