/*
 * Configures a townsperson NPC once NPC_AI_Main raises its default event from Start: it randomizes
 * behavior and voice, may arm the NPC, and registers the states, tasks and fear and agro causes
 * this occupation allows by filling the dictionaries on the base component. In Awake it links
 * NPC_AI_Main, the base and the controller and writes its relevant state and task into the
 * controller. The handler is added in OnEnable and removed in OnDisable, so this component must be
 * enabled before NPC_AI_Main.Start runs to receive the event.
 */
using UnityEngine;

public class NPC_HumanAI_Townspeople : MonoBehaviour
{
    //доступ к зависимостям
    private NPC_AI_Main npc_main;
    private NPC_HumanAI_Base human_base;
    private NPC_HumanAI_Controller ctrl;

    //доуступное оружие NPC
    private WeaponsKinds weapon = WeaponsKinds.G_17;

    /// <summary>
    /// Временный класс для установки задач сразу после выполнения текущей
    /// </summary>
    public AI_NPC_States relevantState = AI_NPC_States.FreedomState;
    /// <summary>
    /// Stored as an int cast of a freedom scenario, matching relevantTaskName on the controller.
    /// </summary>
    public int relevantTask = (int)AI_NPC_FreedomScenario.ScenarioLookAtTF;

    //копы
    public bool IsCop { get; set; }
    //армейские
    public bool IsArmy { get; set; }

    void Awake()
    {
        npc_main = GetComponent<NPC_AI_Main>();
        // GetComponent also returns components of derived types, so this can resolve to the same
        // NPC_HumanAI_Controller as ctrl.
        human_base = GetComponent<NPC_HumanAI_Base>();
        ctrl = GetComponent<NPC_HumanAI_Controller>();
        SetRelevantTask();
    }

    private void SetRelevantTask()
    {
        // Only state and task are copied; the controller's relevantForce keeps its own value.
        ctrl.relevantState = relevantState;
        ctrl.relevantTaskName = relevantTask;
    }

    //инициализация из мэйна
    void OnEnable()
    {
        npc_main.NPC_AI_EventSetDefault += NPC_InitDefault;
    }

    void OnDisable()
    {
        npc_main.NPC_AI_EventSetDefault -= NPC_InitDefault;
    }


    //--{-Инициализация дефолтная (стандартная си)-}

    private void NPC_InitDefault(NPC_AI_MLifeForm formSet, NPC_AI_MOccupation jobSet, NPC_AI_MBehavior behaviorSet)
    {
        //рэндомизация
        human_base.SetRNDoptions(behaviorSet);
        //выдача рэндомного оружия
        SetWeaponEquip();

        //добавляем состояния
        AddStates();
        //добавляем задания общие всем
        AddAllStatesTasks();
        //добавляем задания свободы
        AddTasksFreedom();
        //добавляем задания страха
        AddTasksFears();
        //добавляем задания агра
        AddTaskFight();
        //добавляем причины страха
        AddFearPoints();
        //добавляем причины агра
        AddAgroPoints();
    }

    /// <summary>
    /// Called with no argument, the else branch rolls 0..9 and a non-cop stays unarmed on 0..6, so
    /// only 7, 8 or 9 (three in ten) arm it, while a cop always gets a weapon. The weapon armed is
    /// the field, so SetDefaultWeapon must run before the default event to change it; only a
    /// non-G_17 argument skips the roll.
    /// </summary>
    private void SetWeaponEquip(WeaponsKinds _weapon = WeaponsKinds.G_17)
    {
        if (_weapon != WeaponsKinds.G_17)
        {
            weapon = _weapon;
        }
        else
        {
            //если не копы
            int rnd;
            rnd = UnityEngine.Random.Range(0, 10);
            if (IsCop == false && rnd <= 6)
                return;
        }
        // Arming sets the controller flags, adds the weapon with 100 rounds and passes false to
        // SetLimitedAmmo.
        ctrl.haveWeapon = true;
        ctrl.npcWeapon = weapon;
        ctrl.character.Inventory.Weapons.AddWeapon(weapon);
        ctrl.character.Inventory.Weapons.AddWeaponAmmo(weapon, 100, true);
        ctrl.character.Inventory.Weapons.SetLimitedAmmo(weapon, false);

        GlobalWeapon weap = ctrl.character.Inventory.Weapons.GetWeapon(weapon);
        if (weap != null)
        {
            if (ctrl.character.DropOnDeath != null)
            {
                // A drop entry is added only for G_17 and only when DropOnDeath exists, with the
                // weapon's magazine capacity as both counts and the enum value as the id.
                if (weapon == WeaponsKinds.G_17)
                {
                    ctrl.character.DropOnDeath.DropItems.Add(new CharacterDropInfo(CharacterDropType.Weapon, weap.Info.MaxCountAmmoInCage, weap.Info.MaxCountAmmoInCage, (int)weapon));
                }
            }
        }
    }
    /// <summary>
    /// Changes only the field; it takes effect if called before NPC_InitDefault runs.
    /// </summary>
    public void SetDefaultWeapon(WeaponsKinds _weapon)
    {
        weapon = _weapon;
    }

    private void AddStates()
    {
        // Dictionary.Add throws on a key already present, so each registration method works only
        // once per component; NPC_AI_Main raises the event from Start, which Unity calls once.
        human_base.dict_States.Add(AI_NPC_States.CurrentState, true);
        human_base.dict_States.Add(AI_NPC_States.FearState, true);
        human_base.dict_States.Add(AI_NPC_States.FightingState, true);
        human_base.dict_States.Add(AI_NPC_States.FreedomState, true);
        human_base.dict_States.Add(AI_NPC_States.NullState, true);

    }

    private void AddAllStatesTasks()
    {
        //add Simple tasks
        human_base.dict_SimpleTasks.Add(AI_NPC_SimpleTasks.TaskDeath, true);
        human_base.dict_SimpleTasks.Add(AI_NPC_SimpleTasks.NullTask, true);
        human_base.dict_SimpleTasks.Add(AI_NPC_SimpleTasks.TaskInverseLine, true);
        human_base.dict_SimpleTasks.Add(AI_NPC_SimpleTasks.TaskLostLine, true);
        human_base.dict_SimpleTasks.Add(AI_NPC_SimpleTasks.TaskExitCar, true);
        human_base.dict_SimpleTasks.Add(AI_NPC_SimpleTasks.TaskCarPushMe, true);
    }

    private void AddTasksFreedom()
    {
        //add TASKS FREEDOM
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.ScenarioWalkOnCity, true);
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.ScenarioLookAtTF, true);
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.ScenarioPushWithTarget, true);
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.ScenarioStopAndAfterSay, true);
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.Null, true);
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.ScenarioIdle, true);
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.ScenarioSaySomething, true);
        human_base.dict_FreedomTasks.Add(AI_NPC_FreedomScenario.ScenarioDefaulTask, true);

    }

    private void AddTasksFears()
    {
        //add TASKS FEARS
        human_base.dict_FearTasks.Add(AI_NPC_FearScenario.ScenarioFearAndLineRun, true);
        human_base.dict_FearTasks.Add(AI_NPC_FearScenario.ScenarioFearAndNotLineRun, true);
        human_base.dict_FearTasks.Add(AI_NPC_FearScenario.ScenarioFearStopAndScream, true);
        human_base.dict_FearTasks.Add(AI_NPC_FearScenario.Null, true);
        human_base.dict_FearTasks.Add(AI_NPC_FearScenario.ScenarioRandomFear, true);

    }
    private void AddTaskFight()
    {
        //add TASKS FIGHT
        human_base.dict_FightTasks.Add(AI_NPC_FightScenario.Null, true);
        human_base.dict_FightTasks.Add(AI_NPC_FightScenario.ScenarioFight, true);
    }

    private void AddFearPoints()
    {
        //add POINTS FEAR
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Fear_TakeDamage, true);
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Fear_LowHP, true);
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Fear_MassivePanic, true);
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Fear_OnTarget, true);
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Fear_StealVehicle, true);
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Fear_Something, true);
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Fear_ShootsRandomPlus, true);
        human_base.dict_FearPoints.Add(AI_NPC_FearPoints.Null, true);

    }

    private void AddAgroPoints()
    {
        //add POINTS Агра
        human_base.dict_AgroPoints.Add(AI_NPC_AgroPoints.Null, true);
        human_base.dict_AgroPoints.Add(AI_NPC_AgroPoints.Agro_PushHim, true);
        human_base.dict_AgroPoints.Add(AI_NPC_AgroPoints.Agro_Something, true);
        human_base.dict_AgroPoints.Add(AI_NPC_AgroPoints.Agro_StealVenchile, true);
        human_base.dict_AgroPoints.Add(AI_NPC_AgroPoints.Agro_TakeDMG, true);
        human_base.dict_AgroPoints.Add(AI_NPC_AgroPoints.Agro_HearsShoot, true);
        human_base.dict_AgroPoints.Add(AI_NPC_AgroPoints.Agro_FirstDMG, true);
    }
}
