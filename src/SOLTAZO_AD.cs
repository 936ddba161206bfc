/*
 * Maps task events to ad choices: each event except OnError passes its TaskDefStates value, cast
 * to int, to the serialized PriorityADForTaskStates, which Awake initialises. OnError only logs.
 */
using OnSceneManager;
using UnityEngine;

public class SOLTAZO_AD : MonoBehaviour, ITaskEventsHandler
{
    [SerializeField]
    private PriorityADForTaskStates ad;

    private void Awake()
    {
        ad.Init();
    }

    public void OnCancel(TaskParams prms)
    {
        ad.ChooseAd((int)TaskDefStates.ABANDONED);
    }

    public void OnComplete(TaskParams prms)
    {
        ad.ChooseAd((int)TaskDefStates.COMPLETE);
    }

    public void OnError(TaskParams prms)
    {
        Debug.Log(GetType() + " NONE(CHECK!)");
    }

    public void OnFail(TaskParams prms)
    {
        ad.ChooseAd((int)TaskDefStates.FAIL);
    }

    public void OnStart(TaskParams prms)
    {
        ad.ChooseAd((int)TaskDefStates.START);
    }
}
