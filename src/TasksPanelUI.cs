/*
 * Shows the current mission task when one is available and a not-available notice otherwise,
 * refreshing each time the panel is enabled. Restart and skip raise the static LockZone event
 * before handing the request to SOLTAZOMissionControl.
 */
using SOLTAZO;
using UnityEngine;
using UnityEngine.Events;

public class TasksPanelUI : MonoBehaviour
{
    [SerializeField]
    private GameObject NotAvailableMission;
    public MissionTaskPanel MissionTaskPanel;

    public static bool lockZone;
    public static event UnityAction LockZone;

    private void Awake () {
        MissionTaskPanel.Init(this);
	}

    private void OnEnable() {
        MissionTaskInfo taskInfo = new MissionTaskInfo();

        // taskInfo is passed by ref to receive the task's details; a false result leads to the
        // notice instead.
        if (SOLTAZOMissionControl.GetTaskInfo(ref taskInfo))
        {
            if (NotAvailableMission.activeSelf)
            {
                NotAvailableMission.SetActive(false);
            }
            MissionTaskPanel.Show(taskInfo);
        }
        else
        {
            if (!NotAvailableMission.activeSelf) {
                NotAvailableMission.SetActive(true);
            }
            MissionTaskPanel.Hide();
        }
    }

    public void ClickRestartButton() {
        LockZone?.Invoke();
        SOLTAZOMissionControl.RestartMission();
    }

    /// <summary>
    /// Skipping shows the notice at once instead of waiting for the next OnEnable.
    /// </summary>
    public void ClickSkipButton()
    {
        if (!NotAvailableMission.activeSelf)
        {
            NotAvailableMission.SetActive(true);
        }

        LockZone?.Invoke();

        MissionTaskPanel.Hide();
        SOLTAZOMissionControl.CancelMission();
    } 
}
