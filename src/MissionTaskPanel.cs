/*
 * Shows one mission's details in a UI panel. Show activates the object and copies a
 * MissionTaskInfo into the icon, texts, reward slots and sliders, and Hide deactivates it. Init
 * must supply the owning TasksPanelUI before Skip is used, because Skip only forwards the press to
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MissionTaskPanel : MonoBehaviour
{
    public Text Name;
    public Text Description;
    public Text Timer;
    public Text PercentProgress;
    public Text Giver;
    public Image MissionIcon;
    public Text[] RewardText;
    public Slider ProgressCount;
    public Slider ProgressTimer;
    public GameObject TimerPanel;
    public GameObject[] RewardElements;


    private TasksPanelUI panel;

    public void Init(TasksPanelUI Panel)
    {
        panel = Panel;
    }

    private void Active(bool state)
    {
        gameObject.SetActive(state);
    }

    public void Hide()
    {
        Active(false);
    }

    public void Show(MissionTaskInfo Info)
    {
        Active(true);

        MissionIcon.sprite = IconsData.GetSpriteIconFormID(Info.icon);
        Name.text = Info.Name;
        Giver.text = Info.Giver;
        Description.text = Info.Description;

        // Reward slot i shows "+" and reward i when the info has one, and its element is hidden
        // otherwise. With three slots and two rewards, slots 0 and 1 show, and slot 2's element is
        // deactivated while its text is left unchanged.
        for (int i = 0; i < RewardText.Length; i++)
        {
            Text slotText = RewardText[i];
            bool shown = false;
            if (i < Info.Reward.Length)
            {
                shown = true;
                if (slotText != null) slotText.text = "+" + Info.Reward[i];
            }
            if (i < RewardElements.Length && RewardElements[i] != null) RewardElements[i].SetActive(shown);
        }

        ProgressCount.value = Info.Progress;
        // The percent is read back from the slider after Unity clamps the value to the slider's
        // range, and the int cast truncates, so 0.456 gives "45%".
        PercentProgress.text = ((int)(ProgressCount.value * 100)).ToString() + "%";

        TimerPanel.SetActive(Info.Timed);
        Timer.enabled = Info.Timed;
        if (ProgressTimer) ProgressTimer.enabled = Info.Timed;

        // Timer text and value are refreshed only for timed missions.
        if (Info.Timed)
        {
            Timer.text = Info.Timer;
            if (ProgressTimer) ProgressTimer.value = Info.TimerProgress;
        }
    }

    public void Skip()
    {
        panel.ClickSkipButton();
    }
}
