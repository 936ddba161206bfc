/*
 * A tutorial mission around the look tutorial. Start switches on TH and the objects between parts,
 * hides Rec, and waits for TH to report the look tutorial complete. StartPart2 then switches those
 * objects off again, starts Part2 of tut, and reports mission success.
 */
using UnityEngine;
using PrilaVan;

public class TutGameScene1 : IMission
{
    public GameObject Rec;
    public GameObject[] GameObjectForActiveBetweenParts;

    public TutorialHandler TH;

    public TutCutscene1 tut;
    bool isEnd;

    void Start()
    {
        for (int i = 0; i < GameObjectForActiveBetweenParts.Length; i++)
        {
            if (GameObjectForActiveBetweenParts[i] != null)
                GameObjectForActiveBetweenParts[i].SetActive(true);
        }

        TH.enabled = true;
        Rec.SetActive(false);
        Player.CurrentObjectPlayerControl = Player.Info.TF;
        TH.OnLooktutorialComplete += StartPart2;
    }

    public bool EndLook()
    {
        return isEnd;
    }

    void StartPart2()
    {
        // Set first, so EndLook returns true from here on.
        isEnd = true;

        // Unsubscribing makes Part2 start only once.
        TH.OnLooktutorialComplete -= StartPart2;

        for (int i = 0; i < GameObjectForActiveBetweenParts.Length; i++)
        {
            if (GameObjectForActiveBetweenParts[i] != null)
                GameObjectForActiveBetweenParts[i].SetActive(false);
        }

        TH.enabled = false;

        tut.StartPart2();
        if (OnCompleteMission != null)
            OnCompleteMission(true);
    }

    public void FuckingEnd()
    {
    }
}
