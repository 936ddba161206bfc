/*
 * Builds aggression from agro events and runs a fight against the player. AgroPoints.PlusAgroPoint
 * hands each event to AddPoint, which filters it through dict_AgroPoints and adds its value. Once
 * the behaviour threshold is reached outside FightingState, AddPoint resets the total and asks the
 * task manager for ScenarioFight. SetTask then starts NPC_AI_FightController on the player and a
 * polling coroutine that attacks until the target is lost. Stop, shared by every path, ends both.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Aggression: agro points add up until the threshold of the NPC's behaviour is passed, then the
/// NPC fights the player until the player dies or gets away. Cops fight at the first point.
/// </summary>
public class AI_Ctrl_TasksFightHandler
{
    /// <summary>
    /// firstDamageTaken makes Agro_FirstDMG count only once until DefaultModule clears it, and
    /// takeDamage is the value used for Agro_TakeDMG.
    /// </summary>
    public class AgroPoints
    {
        public int takeDamage;
        public float value;
        public bool firstDamageTaken;

        private readonly AI_Ctrl_TasksFightHandler handler;

        public AgroPoints(AI_Ctrl_TasksFightHandler owner)
        {
            handler = owner;
        }

        public void PlusAgroPoint(AI_NPC_AgroPoints point)
        {
            handler.AddPoint(point);
        }
    }

    private const float CheckPeriod = 0.5f;
    private const float LoseDistance = 60f;

    public AgroPoints points;
    public NPC_AI_FightController fight;

    private readonly NPC_HumanAI_Controller ctrl;
    private readonly NPC_HumanAI_Townspeople townspeople;
    private Coroutine running;

    /// <summary>
    /// This handler is built together with its controller, unlike the others. The townspeople
    /// component may be missing, and Threshold allows for that.
    /// </summary>
    public AI_Ctrl_TasksFightHandler(NPC_HumanAI_Controller controller)
    {
        ctrl = controller;
        townspeople = controller.GetComponent<NPC_HumanAI_Townspeople>();
        points = new AgroPoints(this);
        fight = new NPC_AI_FightController(controller);
    }

    public void DefaultModule()
    {
        Stop();
        points.value = 0;
        points.takeDamage = 0;
        points.firstDamageTaken = false;
        ctrl.currFightTask = AI_NPC_FightScenario.Null;
        ctrl.setFightTask = AI_NPC_FightScenario.Null;
        ctrl.nextFightTask = AI_NPC_FightScenario.Null;
    }

    /// <summary>
    /// A cop answers any point worth at least 1. Otherwise Aggresive NPCs need 10, Cowardly ones
    /// 1000 and the rest 40.
    /// </summary>
    private float Threshold()
    {
        if (townspeople != null && townspeople.IsCop)
            return 1f;

        switch (ctrl.npc_main.npc_AI_Behavior)
        {
            case NPC_AI_MBehavior.Aggresive: return 10f;
            case NPC_AI_MBehavior.Cowardly: return 1000f;
            default: return 40f;
        }
    }

    private float Value(AI_NPC_AgroPoints point)
    {
        switch (point)
        {
            case AI_NPC_AgroPoints.Agro_TakeDMG: return points.takeDamage;
            // Example: the first hit gives 20 and sets the flag, and any later Agro_FirstDMG gives
            // 0. For a default NPC (40), first damage plus two pushes (20 + 15 + 15 = 50) starts a
            // fight.
            case AI_NPC_AgroPoints.Agro_FirstDMG:
                if (points.firstDamageTaken)
                    return 0f;
                points.firstDamageTaken = true;
                return 20f;
            case AI_NPC_AgroPoints.Agro_HearsShoot: return 5f;
            case AI_NPC_AgroPoints.Agro_StealVenchile: return 100f;
            case AI_NPC_AgroPoints.Agro_PushHim: return 15f;
            default: return 10f;
        }
    }

    private void AddPoint(AI_NPC_AgroPoints point)
    {
        bool allowed;
        if (!ctrl.dict_AgroPoints.TryGetValue(point, out allowed) || !allowed)
            return;

        points.value += Value(point);
        // Points added during FightingState still raise value but do not reset it. A total already
        // at the threshold then triggers on the first point after the fight ends.
        if (points.value < Threshold() || ctrl.currState == AI_NPC_States.FightingState)
            return;

        points.value = 0;
        ctrl.taskManager.TM_TaskSet(AI_NPC_States.FightingState, (int)AI_NPC_FightScenario.ScenarioFight, false);
    }

    /// <summary>
    /// force is not read. Without Player.Info the scenario is recorded, but no fight and no
    /// coroutine start.
    /// </summary>
    public void SetTask(int task, bool force)
    {
        AI_NPC_FightScenario type = (AI_NPC_FightScenario)task;
        bool allowed;
        if (!ctrl.dict_FightTasks.TryGetValue(type, out allowed) || !allowed)
            return;

        ctrl.setFightTask = type;
        ctrl.currFightTask = type;
        ctrl.currTask = task;

        if (type == AI_NPC_FightScenario.ScenarioFight && Player.Info != null)
        {
            Stop();
            fight.StartFight(Player.Info.TF);
            running = ctrl.StartCoroutine(Fighting(task));
        }
    }

    /// <summary>
    /// One cached WaitForSeconds serves every loop. The attack comes before the checks, so one last
    /// attack is made on the tick the target is lost. The loop ends when the target is null, the
    /// player is not alive, or the target is more than 60 units away.
    /// </summary>
    private IEnumerator Fighting(int task)
    {
        WaitForSeconds wait = new WaitForSeconds(CheckPeriod);
        while (true)
        {
            yield return wait;
            fight.Attack();
            Transform target = fight.Target;
            if (target == null || !Player.Info.LifeControl.isLived
                || Vector3.Distance(target.position, ctrl.CharTF.position) > LoseDistance)
                break;
        }
        // running is cleared before the exit request, so a Stop reached during the exit does not
        // try to stop this coroutine.
        running = null;
        ctrl.taskManager.TM_ExitProcess(AI_NPC_States.FightingState, task, AI_NPC_ExitOrderTypo.ExitToRelevant);
    }

    /// <summary>
    /// Neither parameter is read, and the scenario is kept in nextFightTask.
    /// </summary>
    public void ExitFight(int task, AI_NPC_ExitOrderTypo exitTypo)
    {
        Stop();
        ctrl.nextFightTask = ctrl.currFightTask;
        ctrl.currFightTask = AI_NPC_FightScenario.Null;
    }

    private void Stop()
    {
        if (running != null)
        {
            ctrl.StopCoroutine(running);
            running = null;
        }
        ctrl.lines.enabled = false;
        fight.ExitFight();
    }
}
