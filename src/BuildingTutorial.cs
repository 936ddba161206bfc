/*
 * Runs a step-by-step tutorial over a building panel. Entering the home door zone opens the house
 * panel and waits for apply or cancel. Applying calls StartTutorial, which collects the Buttons
 * under the panel and highlights step 0. Each highlighted element's click calls NextStep, which
 * clears that highlight and advances. After the last step, EndTutorial re-enables every collected
 * button and unhooks the door.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BuildingTutorial : MonoBehaviour, ITutorialScheme
{
    [Header("Tutorial steps:")]
    public TutorialStep[] StepsForTutorial;
    [HideInInspector]
    public List<Button> LockedObjects;
    [Header("Objects:")]
    public MapInteractiveObject HomeDoor;
    public GameObject BuildingPanelUI;
    public HintPanel PanelForHints;

    private int current;
    private bool isTutorialCompleted;
    private bool isRussian;

    void Start()
    {
        InitTutorial();
    }

    public void InitTutorial()
    {
        isRussian = StaticData.RUL;

        if (HomeDoor)
        {
            HomeDoor.Enter += AddEvents;
        }
    }


    public void NextStep()
    {
        StepsForTutorial[current].HighlightedElement.SetForeground(false, AnimationsInCanvas.TypeAnimation.SwipeImage);
        // Removing the listener before advancing stops a finished step's button from calling
        // NextStep again on later clicks.
        StepsForTutorial[current].HighlightedElement.RemoveCallback(NextStep);
        current++;
        // With three steps, the third click makes current 3, which ends the tutorial instead of
        // indexing past the array.
        if (current >= StepsForTutorial.Length)
        {
            EndTutorial();
            return;
        }

        SetCurrentStep();
    }

    void SetCurrentStep()
    {
        StepsForTutorial[current].HighlightedElement.SetCallback(NextStep);
        StepsForTutorial[current].HighlightedElement.SetForeground(true, StepsForTutorial[current].ElementAnimationType);
        LockButtons(StepsForTutorial[current].HighlightedElement.SelfButton);
        if (PanelForHints)
        {
        }
    }


    private void LockButtons(Button unlockedButton,bool unlockAll = false)
    {
        if (LockedObjects.Count > 0)
        {
            foreach (var item in LockedObjects)
            {
                if (item)
                {
                    // Enables only the current step's button. With unlockAll, every listed button
                    // is enabled, and a null unlockedButton disables them all.
                    item.enabled = unlockAll ? true : unlockedButton ? item.Equals(unlockedButton) : false;
                }
            }
        }
    }

    private void AddEvents()
    {
        if(EnterToHousePanel.Instance)
        {
            EnterToHousePanel.Instance.OpenPanel(HomeDoor.Type, HomeDoor.ID);
            // These subscriptions are added on every entry, so apply and cancel each unsubscribe
            // both to keep them from piling up.
            EnterToHousePanel.Instance.ApplyHousePanelEvent += StartTutorial;
            EnterToHousePanel.Instance.CancelHousePanelEvent += DeleteEvents;
        }
    }

    private void DeleteEvents()
    {
        if(EnterToHousePanel.Instance)
        {
            EnterToHousePanel.Instance.ApplyHousePanelEvent -= StartTutorial;
            EnterToHousePanel.Instance.CancelHousePanelEvent -= DeleteEvents;
        }
    }

    public void StartTutorial()
    {
        // Unsubscribing first keeps a later apply on the shared house panel from restarting this
        // tutorial.
        DeleteEvents();
        if (!isTutorialCompleted)
        {
            if (BuildingPanelUI)
            {
                // The list is rebuilt on each start, so buttons added to the panel since the last
                // run are included.
                LockedObjects = new List<Button>();
                foreach (var item in BuildingPanelUI.GetComponentsInChildren<Button>())
                {
                    LockedObjects.Add(item);
                }
            }
            current = 0;
            SetCurrentStep();
        }
    }

    public void EndTutorial()
    {
        isTutorialCompleted = true;

        if (HomeDoor)
        {
            // After unhooking, entering the door no longer opens the house panel through this
            // tutorial.
            HomeDoor.Enter -= AddEvents;
        }

        LockButtons(null, true);
    }
}
