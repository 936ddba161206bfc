/*
 * Turns fear events into a timed fear reaction. FearPoints.PlusFearPoint hands each event to
 * AddPoint, which filters it by immunity and dict_FearPoints, records the player's position as the
 * danger and adds the point's value. When the total reaches the behaviour threshold, AddPoint
 * resets it and asks the task manager for a FearState scenario. SetTask then starts the lane-run,
 * flee or scream branch with a timer coroutine that reports the end through TM_ExitProcess. Only
 * one coroutine and one flee-target object exist at a time, and Stop clears both on every path.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Fear: each fear point adds to the NPC's fear; once it passes the threshold of the NPC's
/// behaviour the NPC runs along its lane, flees away from the danger or stops and screams, and
/// calms down after a while.
/// </summary>
public class AI_Ctrl_TasksFearHandler
{
    /// <summary>
    /// Value reads takeDamage as the amount for Fear_TakeDamage, so it has to hold the damage
    /// before that point is added.
    /// </summary>
    public class FearPoints
    {
        public int takeDamage;
        public float value;

        private readonly AI_Ctrl_TasksFearHandler handler;

        public FearPoints(AI_Ctrl_TasksFearHandler owner)
        {
            handler = owner;
        }

        /// <summary>
        /// The second argument is the NPC's immunity: that point is ignored, and Fear_Never
        /// ignores them all.
        /// </summary>
        public void PlusFearPoint(AI_NPC_FearPoints point, AI_NPC_FearPoints immunity)
        {
            handler.AddPoint(point, immunity);
        }
    }

    /// <summary>
    /// FearTime is the seconds of fear before Calm or Scream leaves the state, and FleeDistance is
    /// how far in units the flee target is placed.
    /// </summary>
    private const float FearTime = 8f;
    private const float ScreamTime = 2f;
    private const float FleeDistance = 40f;

    public FearPoints points;

    private NPC_HumanAI_Controller ctrl;
    private Coroutine running;
    private Vector3 dangerPosition;
    private Transform fleeTarget;

    public void InitModule(NPC_HumanAI_Controller controller)
    {
        ctrl = controller;
        points = new FearPoints(this);
    }

    public void DefaultModule()
    {
        Stop();
        points.value = 0;
        points.takeDamage = 0;
        ctrl.currFearTask = AI_NPC_FearScenario.Null;
        ctrl.setFearTask = AI_NPC_FearScenario.Null;
        ctrl.nextFearTask = AI_NPC_FearScenario.Null;
    }

    /// <summary>
    /// A lower threshold makes the NPC easier to scare: a Cowardly NPC panics at one 10-point
    /// event, Aggresive needs 200 and every other behaviour 40.
    /// </summary>
    private float Threshold()
    {
        switch (ctrl.npc_main.npc_AI_Behavior)
        {
            case NPC_AI_MBehavior.Cowardly: return 10f;
            case NPC_AI_MBehavior.Aggresive: return 200f;
            default: return 40f;
        }
    }

    private float Value(AI_NPC_FearPoints point)
    {
        switch (point)
        {
            case AI_NPC_FearPoints.Fear_LowHP: return 50f;
            case AI_NPC_FearPoints.Fear_MassivePanic: return 30f;
            case AI_NPC_FearPoints.Fear_StealVehicle: return 100f;
            case AI_NPC_FearPoints.Fear_OnTarget: return 20f;
            // takeDamage is an int, so this point is worth exactly the stored damage and can be
            // worth 0.
            case AI_NPC_FearPoints.Fear_TakeDamage: return points.takeDamage;
            default: return 10f;
        }
    }

    private void AddPoint(AI_NPC_FearPoints point, AI_NPC_FearPoints immunity)
    {
        if (immunity == AI_NPC_FearPoints.Fear_Never || immunity == point)
            return;

        bool allowed;
        if (!ctrl.dict_FearPoints.TryGetValue(point, out allowed) || !allowed)
            return;

        // With no player object, dangerPosition keeps the last recorded position, or the zero
        // vector if none was ever recorded.
        if (Player.CurrentObjectPlayerControl != null)
            dangerPosition = Player.CurrentObjectPlayerControl.position;

        // Example: a default NPC (threshold 40) gets Fear_OnTarget twice, so the total goes 20
        // then 40. The second point reaches 40, the total resets to 0 and stop-and-scream is
        // requested.
        points.value += Value(point);
        if (points.value < Threshold())
            return;

        // The reset comes before the request, so the next scare starts from zero even if the task
        // manager does not run the scenario.
        points.value = 0;
        AI_NPC_FearScenario scenario;
        switch (point)
        {
            case AI_NPC_FearPoints.Fear_MassivePanic:
            case AI_NPC_FearPoints.Fear_ShootsRandomPlus:
                scenario = AI_NPC_FearScenario.ScenarioRandomFear;
                break;
            case AI_NPC_FearPoints.Fear_OnTarget:
            case AI_NPC_FearPoints.Fear_Something:
                scenario = AI_NPC_FearScenario.ScenarioFearStopAndScream;
                break;
            // Every other point, Fear_LowHP and Fear_StealVehicle among them, leads to fleeing off
            // the lanes.
            default:
                scenario = AI_NPC_FearScenario.ScenarioFearAndNotLineRun;
                break;
        }
        ctrl.taskManager.TM_TaskSet(AI_NPC_States.FearState, (int)scenario, false);
    }

    /// <summary>
    /// force is not read. setFearTask keeps the requested scenario and currFearTask the one
    /// actually played, so ScenarioRandomFear is only ever stored in setFearTask.
    /// </summary>
    public void SetTask(int task, bool force)
    {
        AI_NPC_FearScenario type = (AI_NPC_FearScenario)task;
        bool allowed;
        if (!ctrl.dict_FearTasks.TryGetValue(type, out allowed) || !allowed)
            return;

        ctrl.setFearTask = type;
        // Unity's integer Random.Range excludes its upper bound, so this picks enum value 1, 2 or
        // 3.
        if (type == AI_NPC_FearScenario.ScenarioRandomFear)
            type = (AI_NPC_FearScenario)Random.Range(1, 4);

        // Stopping first ends any earlier timer and removes the old flee target, so a new scare
        // gets a full timer instead of being cut short by the old one.
        Stop();
        ctrl.currFearTask = type;
        ctrl.currTask = task;
        PlayFear();

        switch (type)
        {
            case AI_NPC_FearScenario.ScenarioFearAndLineRun:
                ctrl.lines.Move = TypeLinearMove.Run;
                ctrl.lines.enabled = true;
                running = ctrl.StartCoroutine(Calm(task, FearTime));
                break;
            case AI_NPC_FearScenario.ScenarioFearAndNotLineRun:
                Flee();
                running = ctrl.StartCoroutine(Calm(task, FearTime));
                break;
            case AI_NPC_FearScenario.ScenarioFearStopAndScream:
                running = ctrl.StartCoroutine(Scream(task));
                break;
        }
    }

    /// <summary>
    /// The fear sound plays when there is no sound data object, or when that object allows a fear
    /// sound.
    /// </summary>
    private void PlayFear()
    {
        if (NPC_HumanSoundsData.npc_dataSound == null || NPC_HumanSoundsData.npc_dataSound.CanPlayFear())
            ctrl.npc_SoundController.SoundPlay(NPC_HumanSoundList.fear);
    }

    /// <summary>
    /// The direction away from the danger is taken on the horizontal plane only. If the NPC is
    /// within 0.1 units of the danger (squared length below 0.01), it flees along its facing
    /// instead.
    /// </summary>
    private void Flee()
    {
        Vector3 away = ctrl.CharTF.position - dangerPosition;
        away.y = 0;
        if (away.sqrMagnitude < 0.01f)
            away = ctrl.CharTF.forward;

        // One helper GameObject is created on demand and reused as the flee target until Stop
        // destroys it.
        if (fleeTarget == null)
            fleeTarget = new GameObject(ctrl.name + "_FleeTarget").transform;
        fleeTarget.position = ctrl.CharTF.position + away.normalized * FleeDistance;

        ctrl.character.AI.TypeMove = TypeLinearMove.Run;
        ctrl.character.AI.SetTarget(fleeTarget);
    }

    /// <summary>
    /// The NPC screams for ScreamTime, then flees and is marked as fleeing, so the scenario lasts 2
    /// + 8 = 10 seconds before the exit request.
    /// </summary>
    private IEnumerator Scream(int task)
    {
        yield return new WaitForSeconds(ScreamTime);
        Flee();
        ctrl.currFearTask = AI_NPC_FearScenario.ScenarioFearAndNotLineRun;
        yield return new WaitForSeconds(FearTime);
        // running is cleared before the exit request, so a Stop reached during the exit finds no
        // coroutine to stop.
        running = null;
        ctrl.taskManager.TM_ExitProcess(AI_NPC_States.FearState, task, AI_NPC_ExitOrderTypo.ExitToRelevant);
    }

    private IEnumerator Calm(int task, float delay)
    {
        yield return new WaitForSeconds(delay);
        running = null;
        ctrl.taskManager.TM_ExitProcess(AI_NPC_States.FearState, task, AI_NPC_ExitOrderTypo.ExitToRelevant);
    }

    /// <summary>
    /// Neither parameter is read. The lane move type returns to Walk so a later lane task does not
    /// keep running.
    /// </summary>
    public void ExitFear(int task, AI_NPC_ExitOrderTypo exitTypo)
    {
        Stop();
        ctrl.nextFearTask = ctrl.currFearTask;
        ctrl.currFearTask = AI_NPC_FearScenario.Null;
        ctrl.lines.Move = TypeLinearMove.Walk;
    }

    /// <summary>
    /// Stop is the shared cleanup for SetTask, ExitFear and DefaultModule: it ends the timer, turns
    /// lanes off and destroys the flee target.
    /// </summary>
    private void Stop()
    {
        if (running != null)
        {
            ctrl.StopCoroutine(running);
            running = null;
        }
        ctrl.lines.enabled = false;
        if (fleeTarget != null)
        {
            Object.Destroy(fleeTarget.gameObject);
            fleeTarget = null;
        }
    }
}
