/*
 * Routes an NPC controller's requests for behaviour states and tasks. TM_TaskSet checks its guards
 * and lets TryEnterToState exit the current state and switch ctrl.currState. EnterToTask then
 * hands the task number to that state's handler, or to simpleTaskHandler when no state is given.
 * Exits go through TM_ExitProcess, whose exit type decides whether currState resets to NullState
 * and whether TM_Relevant restarts the controller's stored relevant state and task.
 */
using System.Collections;
using UnityEngine;

public class AI_Ctrl_TaskManager {

    private NPC_HumanAI_Controller ctrl;
    private AI_NPC_States resumeState;
    private int resumeTask = 0;
    private bool itAllStatesTask = false;

    public void InitModule(NPC_HumanAI_Controller setController)
    {
        // Must run before any other call, because only TM_TaskSet checks ctrl for null.
        ctrl = setController;
    }

    public void DefaultModule()
    {
        ctrl.irresistibleForce = false;
        ctrl.irresistibleForceActive = false;

        ctrl.currState = AI_NPC_States.NullState;
        ctrl.nextState = AI_NPC_States.NullState;
    }

    public void TM_TaskSet(AI_NPC_States type, int taskName, bool force)
    {
        if (ctrl == null)
            return;

        if (ctrl.character.GetCarControl.CharInVehicle)
            return;

        // The force flag is stored before the checks below, so it changes even when the request is
        // then refused.
        ctrl.irresistibleForce = force;
        bool stateSwitch = true;

        itAllStatesTask = false;

        if (type == AI_NPC_States.NullState)
            itAllStatesTask = true;

        // Without force, a dead character or an active irresistible force blocks the request.
        if (!force && !ctrl.character.LifeControl.isLived)
            return;

        if (!force && ctrl.irresistibleForceActive)
            return;

        // A NullState request keeps the current state and sends the task to simpleTaskHandler.
        if (type != AI_NPC_States.NullState)
            stateSwitch = TryEnterToState(type, force);

        if (stateSwitch)
        {
            EnterToTask(ctrl.currState, taskName, force, itAllStatesTask);
        }
    }

    private bool TryEnterToState(AI_NPC_States type, bool force)
    {
        bool state = false;

        if (!ctrl.dict_States.ContainsKey(type))
        {
            state = false;
            Debug.Log("State Say: Dict not Have it");
            return state;
        }

        // Enum values are compared, so without force a state valued above the current one is
        // refused.
        if (type > ctrl.currState && !force)
        {
            state = false;
            return state;
        }

        // ExitDone does not reset currState for a SwitchState exit, so the new state is set right
        // after.
        ctrl.taskManager.TM_ExitProcess(ctrl.currState, 0, AI_NPC_ExitOrderTypo.SwitchState);

        ctrl.currState = type;

        state = true;
        return state;
    }

    private void EnterToTask(AI_NPC_States type, int task, bool force, bool forAllTasks)
    {
        if (forAllTasks)
        {
            ctrl.simpleTaskHandler.SetTask(task, force);
            return;
        }

        switch (type)
        {
            case AI_NPC_States.FearState: ctrl.fearHandler.SetTask(task, force); break;
            case AI_NPC_States.FightingState: ctrl.fightHandler.SetTask(task, force); break;
            case AI_NPC_States.FreedomState: ctrl.freedomHandler.SetTask(task, force); break;

            default: break;
        }
    }

    public void TM_ExitProcess(AI_NPC_States state, int task, AI_NPC_ExitOrderTypo exitTypo)
    {
        switch (state)
        {
            case AI_NPC_States.CurrentState:        ctrl.simpleTaskHandler.ExitTask(task, exitTypo); break;
            case AI_NPC_States.FearState:           ctrl.fearHandler.ExitFear(task, exitTypo); break;
            case AI_NPC_States.FightingState:       ctrl.fightHandler.ExitFight(task, exitTypo); break;
            case AI_NPC_States.FreedomState:        ctrl.freedomHandler.ExitFreedom(task, exitTypo); break;

            default: break;
        }

        ExitDone(exitTypo);
    }

    private void ExitDone(AI_NPC_ExitOrderTypo exitType)
    {
        // TM_Relevant's own OnlyExit then finds NullState and reaches the default case. It only
        // clears the state again before TM_TaskSet reapplies the relevant state.
        if (exitType == AI_NPC_ExitOrderTypo.ExitToRelevant)
        {
            ctrl.currState = AI_NPC_States.NullState;
            TM_Relevant(false);
        }
        else if (exitType == AI_NPC_ExitOrderTypo.OnlyExit)
        {
            ctrl.currState = AI_NPC_States.NullState;
        }
    }

    public void TM_Relevant(bool needFindLine)
    {
        if (needFindLine)
             ctrl.simpleTaskHandler.tasks.LostTheLine();

        TM_ExitProcess(ctrl.currState, 0, AI_NPC_ExitOrderTypo.OnlyExit);
        TM_TaskSet(ctrl.relevantState, ctrl.relevantTaskName, ctrl.relevantForce);
    }

    private IEnumerator CheckSuccesRelevant()
    {
        while (ctrl.irresistibleForceActive)
        {
            yield return null;
        }

        Debug.Log("Exit to Relevant Repeat");
    }

    public void TM_ResumeTask()
    {
        // Unless currState is NullState, the requested state equals currState. The enum check
        // therefore passes, and the state is exited and entered again.
        TM_TaskSet(ctrl.currState, ctrl.currTask, false);
    }
}
