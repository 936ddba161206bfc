using UnityEngine;

/// <summary>
/// Logs the NPC's state and task changes while the controller's debugON is set.
/// </summary>
public class AI_Debug : MonoBehaviour
{
    private NPC_HumanAI_Controller ctrl;
    private AI_NPC_States lastState = AI_NPC_States.NullState;
    private int lastTask;

    void Awake()
    {
        ctrl = GetComponent<NPC_HumanAI_Controller>();
    }

    void Update()
    {
        if (ctrl == null || !ctrl.debugON)
            return;

        if (ctrl.currState != lastState || ctrl.currTask != lastTask)
        {
            lastState = ctrl.currState;
            lastTask = ctrl.currTask;
            Debug.Log(name + " AI: " + lastState + " task " + lastTask);
        }
    }
}
