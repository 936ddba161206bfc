/*
 * Runs an NPC's everyday scenarios. SetTask filters the request through dict_FreedomTasks and
 * records it. It then either enables lane walking, with look-at IK for ScenarioLookAtTF, or halts
 * lanes for a fixed time. For the timed cases, BackToRelevant then asks the task manager to leave
 * FreedomState. Stop clears the coroutine, the lanes and the rotate target for each path.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Free behaviour: walking the lanes, stopping to talk or idle, turning to whoever pushed the NPC.
/// The short scenarios go back to the relevant task when they end.
/// </summary>
public class AI_Ctrl_TasksFreedomHandler
{
    private const float PushTime = 2f;
    private const float StopTime = 3f;

    /// <summary>
    /// freedomTargetTF is read only when ScenarioPushWithTarget starts, as the transform the NPC
    /// turns toward, and DefaultModule clears it.
    /// </summary>
    public Transform freedomTargetTF;

    private NPC_HumanAI_Controller ctrl;
    private Coroutine running;

    public void InitModule(NPC_HumanAI_Controller controller)
    {
        ctrl = controller;
    }

    public void DefaultModule()
    {
        Stop();
        freedomTargetTF = null;
        ctrl.currFreedomTask = AI_NPC_FreedomScenario.Null;
        ctrl.setFreedomTask = AI_NPC_FreedomScenario.Null;
        ctrl.nextFreedomTask = AI_NPC_FreedomScenario.Null;
    }

    public void SetTask(int task, bool force)
    {
        AI_NPC_FreedomScenario type = (AI_NPC_FreedomScenario)task;
        bool allowed;
        if (!ctrl.dict_FreedomTasks.TryGetValue(type, out allowed) || !allowed)
            return;

        ctrl.setFreedomTask = type;
        ctrl.currFreedomTask = type;
        ctrl.currTask = task;
        // IK is reset on every accepted task, so only ScenarioLookAtTF ends with LookAtTF set.
        ctrl.npc_AI_IKSettings = AI_NPC_IK_Settings.Nothing;

        // Walking scenarios have no timer and last until another task replaces them. The push
        // lasts 2 seconds, and the talk and idle ones last 3.
        switch (type)
        {
            case AI_NPC_FreedomScenario.ScenarioWalkOnCity:
            case AI_NPC_FreedomScenario.ScenarioDefaulTask:
                Walk();
                break;
            case AI_NPC_FreedomScenario.ScenarioLookAtTF:
                ctrl.npc_AI_IKSettings = AI_NPC_IK_Settings.LookAtTF;
                Walk();
                break;
            case AI_NPC_FreedomScenario.ScenarioPushWithTarget:
                ctrl.lines.enabled = false;
                ctrl.character.AI.RotateTarget = freedomTargetTF;
                ctrl.npc_SoundController.SoundPlay(NPC_HumanSoundList.push);
                running = ctrl.StartCoroutine(BackToRelevant(task, PushTime));
                break;
            case AI_NPC_FreedomScenario.ScenarioStopAndAfterSay:
            case AI_NPC_FreedomScenario.ScenarioSaySomething:
                ctrl.lines.enabled = false;
                ctrl.npc_SoundController.SoundPlay(NPC_HumanSoundList.sayhello);
                running = ctrl.StartCoroutine(BackToRelevant(task, StopTime));
                break;
            case AI_NPC_FreedomScenario.ScenarioIdle:
                ctrl.lines.enabled = false;
                running = ctrl.StartCoroutine(BackToRelevant(task, StopTime));
                break;
        }
    }

    private void Walk()
    {
        ctrl.lines.Move = TypeLinearMove.Walk;
        ctrl.lines.enabled = true;
    }

    private IEnumerator BackToRelevant(int task, float delay)
    {
        yield return new WaitForSeconds(delay);
        running = null;
        ctrl.taskManager.TM_ExitProcess(AI_NPC_States.FreedomState, task, AI_NPC_ExitOrderTypo.ExitToRelevant);
    }

    /// <summary>
    /// Neither parameter is read. IK is cleared along with the task.
    /// </summary>
    public void ExitFreedom(int task, AI_NPC_ExitOrderTypo exitTypo)
    {
        Stop();
        ctrl.nextFreedomTask = ctrl.currFreedomTask;
        ctrl.currFreedomTask = AI_NPC_FreedomScenario.Null;
        ctrl.npc_AI_IKSettings = AI_NPC_IK_Settings.Nothing;
    }

    private void Stop()
    {
        if (running != null)
        {
            ctrl.StopCoroutine(running);
            running = null;
        }
        ctrl.lines.enabled = false;
        // character.AI may be null, so the rotate target is cleared only when it exists.
        if (ctrl.character.AI != null)
            ctrl.character.AI.RotateTarget = null;
    }
}
