/*
 * Shows one of three mission result panels at a time and hides them all again after a timer. Each
 * panel reports activation through OnActive, with its index in elements as its ID.
 */
using UnityEngine;

public class ControllerMissionUI : MonoBehaviour
{
    public UIMissionCompletedInfo Completed;
    public UIMissionFailedInfo Failed;
    public UIMissionCanceledInfo Canceled;

    private IPanelElementUI[] elements;
    private int timerId = TimerController.NULL_ID;

    public void Deactive()
    {
        if (timerId != TimerController.NULL_ID)
        {
            // Keeps the id that StopTimer returns, so the next UpdateTimer call starts from it.
            timerId = TimerController.Instance.StopTimer(timerId);
        }

        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].Active(false);
        }
    }

    void Awake()
    {
        elements = new IPanelElementUI[] {Completed, Failed, Canceled};
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].ID = i;
        }

        Completed.Active(false);
        Failed.Active(false);
        Canceled.Active(false);
    }

    private void OnEnable()
    {
        Completed.OnActive += OnActivity;
        Failed.OnActive += OnActivity;
        Canceled.OnActive += OnActivity;
    }

    private void OnDisable()
    {
        Completed.OnActive -= OnActivity;
        Failed.OnActive -= OnActivity;
        Canceled.OnActive -= OnActivity;
    }

    void OnActivity(int id, bool status)
    {
        // Only activations matter. The other panels are hidden and the timer restarts, so each new
        // result stays up for the full 5 from its latest activation.
        if (!status) return;
        for (int i = 0; i < elements.Length; i++)
        {
            var element = elements[i];
            if (element.ID != id)
            {
                element.Active(false);
            }
        }

        timerId = TimerController.Instance.UpdateTimer(timerId, 5, Deactive, true, true);
    }
}
