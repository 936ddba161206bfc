/// <summary>
/// Runs the tasks common to every state (sent with NullState): death, a car push, turning back
/// on the lane, finding a lost lane, leaving a car.
/// </summary>
public class AI_Ctrl_TaskSimpleHandler
{
    public class SimpleTasks
    {
        private NPC_HumanAI_Controller ctrl;

        public SimpleTasks(NPC_HumanAI_Controller controller)
        {
            ctrl = controller;
        }

        public void LostTheLine()
        {
            ctrl.lines.MoveNearLane();
        }

        public void InverseLine()
        {
            ctrl.lines.Inverse();
        }
    }

    public SimpleTasks tasks;

    private NPC_HumanAI_Controller ctrl;

    public void InitModule(NPC_HumanAI_Controller controller)
    {
        ctrl = controller;
        tasks = new SimpleTasks(controller);
    }

    public void DefaultModule()
    {
        ctrl.currSimpleTask = AI_NPC_SimpleTasks.NullTask;
        ctrl.nextSimpleTask = AI_NPC_SimpleTasks.NullTask;
        ctrl.pushCar = false;
        ctrl.exitCar = false;
    }

    public void SetTask(int task, bool force)
    {
        AI_NPC_SimpleTasks type = (AI_NPC_SimpleTasks)task;
        bool allowed;
        if (!ctrl.dict_SimpleTasks.TryGetValue(type, out allowed) || !allowed)
            return;

        ctrl.currSimpleTask = type;
        switch (type)
        {
            case AI_NPC_SimpleTasks.TaskDeath:
                ctrl.lines.enabled = false;
                break;
            case AI_NPC_SimpleTasks.TaskCarPushMe:
                ctrl.lines.enabled = false;
                ctrl.irresistibleForceActive = true;
                ctrl.count = 0;
                ctrl.pushCar = true;
                break;
            case AI_NPC_SimpleTasks.TaskInverseLine:
                tasks.InverseLine();
                break;
            case AI_NPC_SimpleTasks.TaskLostLine:
                tasks.LostTheLine();
                break;
            case AI_NPC_SimpleTasks.TaskExitCar:
                ctrl.NPC_ExitFromCar();
                break;
        }
    }

    public void ExitTask(int task, AI_NPC_ExitOrderTypo exitTypo)
    {
        ctrl.nextSimpleTask = ctrl.currSimpleTask;
        ctrl.currSimpleTask = AI_NPC_SimpleTasks.NullTask;
    }
}
