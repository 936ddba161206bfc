/*
 * Runs one human NPC at runtime: it caches sibling components, owns the task manager and the
 * freedom, simple, fear and fight handlers, and turns outside signals into fear and agro points or
 * new task orders. Awake caches references and builds the event delegates, OnEnable subscribes to
 * damage and death, and Start initializes and resets every handler and subscribes to global shots;
 * a later re-enable repeats the reset and global subscription because initDone is then true.
 * Collisions, damage, nearby shots and death feed the handlers' point counters or call the task
 * manager. Update drives three flag-started timers that share count and end by resuming or
 * ordering a task.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.AI;

public class NPC_HumanAI_Controller : NPC_HumanAI_Base
{
    // |||||||||||||||||||||||||
    // HUMAN AI CONTROLLER

    //отсекатель для работы  функции init
    private bool initDone = false;

    //включить дебаг возможности
    public bool debugON = false;

    //ногнать npc любым способом
    public bool irresistibleForce = false;
    //ногнать npc сейчас
    public bool irresistibleForceActive = false;


    /// <summary>
    /// Временный класс для установки задач сразу после выполнения текущей
    /// </summary>
    public AI_NPC_States relevantState;
    /// <summary>
    /// Task id cast from the enum that matches relevantState; Townspeople writes both in its Awake,
    /// and StartRelevant and ExitCar pass them to TM_TaskSet.
    /// </summary>
    public int relevantTaskName = 0;
    public bool relevantForce = false;

    /// <summary>
    /// Выйти из машины
    /// </summary>
    [HideInInspector]
    public bool exitCar = false;
    [HideInInspector]
    public bool pushCar = false;
    /// <summary>
    /// Elapsed seconds for whichever of the push, exit-car and relevant timers is running;
    /// GoRelevant and NPC_ExitFromCar reset it to zero, and each active timer adds the frame delta
    /// to this one value.
    /// </summary>
    [HideInInspector]
    public float count;
    /// <summary>
    /// Set by GoRelevant and cleared by StartRelevant once 0.1 s has passed.
    /// </summary>
    private bool startRelevant = false;
    



    //класс менеджера агра заданий
    public AI_Ctrl_TasksFightHandler fightHandler;
    
    //текущее состояние ИИ
    public AI_NPC_States currState = AI_NPC_States.NullState;
    //состояние к которому переходим
    public AI_NPC_States nextState = AI_NPC_States.NullState;

    //текущее задание (Task)
    public int currTask = 0;

    //текущее ПРОСТОЕ задание (Task)
    public AI_NPC_SimpleTasks currSimpleTask = AI_NPC_SimpleTasks.NullTask;
    //текущее ПРОСТОЕ задание (Task)
    public AI_NPC_SimpleTasks nextSimpleTask = AI_NPC_SimpleTasks.NullTask;

    //Текущие секции страха
    public AI_NPC_FearScenario currFearTask = AI_NPC_FearScenario.Null;
    //Сеттер
    public AI_NPC_FearScenario setFearTask = AI_NPC_FearScenario.Null;
    //куда переключаемся
    public AI_NPC_FearScenario nextFearTask = AI_NPC_FearScenario.Null;

    //Текущие секции свободы
    public AI_NPC_FreedomScenario currFreedomTask = AI_NPC_FreedomScenario.Null;
    //Сеттер
    public AI_NPC_FreedomScenario setFreedomTask = AI_NPC_FreedomScenario.Null;
    //куда переключаемся
    public AI_NPC_FreedomScenario nextFreedomTask = AI_NPC_FreedomScenario.Null;

    //Текущие секции агра
    public AI_NPC_FightScenario currFightTask = AI_NPC_FightScenario.Null;
    //Сеттер
    public AI_NPC_FightScenario setFightTask = AI_NPC_FightScenario.Null;
    //куда переключаемся
    public AI_NPC_FightScenario nextFightTask = AI_NPC_FightScenario.Null;

    public AI_NPC_FearPoints fearPoints = AI_NPC_FearPoints.Null;
    //для выполнения выбора какую задачу выполнить когда прерываем заполняем эту переменную
    public AI_NPC_ExitOrderTypo exitOrderTypo = AI_NPC_ExitOrderTypo.Null;


    //IK настройки глаз
    [HideInInspector]
    public AI_NPC_IK_Settings npc_AI_IKSettings;

    //управление звуками
    [HideInInspector]
    public CharacterSoundControl npc_SoundController;

    //компоненты
    [HideInInspector]
    public CharacterInfo character;
    [HideInInspector]
    public WalkerController lines;
    [HideInInspector]
    public AudioSource npc_AudioSource;
    [HideInInspector]
    public Transform CharTF;
    [HideInInspector]
    public Animator npc_animator;
    [HideInInspector]
    public Collider npc_collider;

    /// <summary>
    /// The handlers exist with the component, but each receives its owner only in InitModule during
    /// Start.
    /// </summary>
    public AI_Ctrl_TaskManager taskManager = new AI_Ctrl_TaskManager();
    public AI_Ctrl_TasksFreedomHandler freedomHandler = new AI_Ctrl_TasksFreedomHandler();
    public AI_Ctrl_TaskSimpleHandler simpleTaskHandler = new AI_Ctrl_TaskSimpleHandler();
    public AI_Ctrl_TasksFearHandler fearHandler = new AI_Ctrl_TasksFearHandler();

    //оружие
    public bool haveWeapon = false;
    public WeaponsKinds npcWeapon;

    //-----------{EVENTS}
    private Action<GameObject> m_NPC_EventFearShooting;
    private EventHandler<DamageArgs> m_NPC_EventTakeDamage;
    private Action<GameObject> m_NPC_EventDeath;
    //-----------{EVENTS}

    protected override void Awake()
    {
        //инициализация зависимостей из базового класса
        base.Awake();

        npc_SoundController = GetComponent<CharacterSoundControl>();
        character = GetComponent<CharacterInfo>();

        // Collider, transform and animator come from CharacterInfo, so that component must be on
        // the same GameObject when Awake runs.
        npc_collider = character.CLD;
        CharTF = character.TF;
        npc_animator = character.Anim;
        lines = GetComponent<WalkerController>();
        // Optimization runs in Awake, which Unity calls before OnEnable, so the delegate fields
        // are filled by the time OnEnable adds them to LifeControl's events.
        Optimization();
    }
    protected void OnEnable()
    {
        character.LifeControl.TakenDamage += m_NPC_EventTakeDamage;
        character.LifeControl.OnDeath += m_NPC_EventDeath;
        // On the first enable Start hasn't run yet, so Start does the reset and global
        // subscription itself; later enables, such as after SetDead deactivates the object, reset
        // the handlers and resubscribe here.
        if (initDone == true)
        {
            DefaultModule();
            DefaultSet();
            ExternEvents(true);
        }

    }

    private void Optimization()
    {
        // Each delegate is built once and kept, so the same instance is added in OnEnable and
        // removed in OnDisable.
        m_NPC_EventFearShooting = new Action<GameObject>(NPC_EventFearShooting);
        m_NPC_EventTakeDamage = new EventHandler<DamageArgs>(NPC_EventTakeDamage);
        m_NPC_EventDeath = new Action<GameObject>(NPC_EventDeath);
    }

    private void OnDisable()
    {
        character.LifeControl.TakenDamage -= m_NPC_EventTakeDamage;
        character.LifeControl.OnDeath -= m_NPC_EventDeath;

        ExternEvents(false);
        // This also stops a pending SetDead coroutine.
        StopAllCoroutines();
    }
    private void ExternEvents(bool state)
    {
        if (state)
        {
            ShootsController.Instance.Shoots += m_NPC_EventFearShooting;
            ShootsController.Instance.Death += m_NPC_EventFearShooting;
        }
        else
        {
            ShootsController.Instance.Shoots -= m_NPC_EventFearShooting;
            ShootsController.Instance.Death -= m_NPC_EventFearShooting;
        }
    }

    protected override void Start()
    {
        //инициализация зависимостей из базового класса при старте
        base.Start();

        InitModule();
        ExternEvents(true);
        initDone = true;        
    }
    private void InitModule()
    {
        
        freedomHandler.InitModule(this);
        simpleTaskHandler.InitModule(this);
        taskManager.InitModule(this);
        fearHandler.InitModule(this);
        // The fight handler is created with its owner here, before DefaultModule calls
        // fightHandler.DefaultModule; placed after that call, the field would still be null there.
        fightHandler = new AI_Ctrl_TasksFightHandler(this);
        DefaultModule();
        DefaultSet();
    }
    private void DefaultModule()
    {
        freedomHandler.DefaultModule();
        simpleTaskHandler.DefaultModule();
        taskManager.DefaultModule();
        fearHandler.DefaultModule();
        fightHandler.DefaultModule();
    }
    private void DefaultSet()
    {
        
        // Copies the life flag from LifeControl so NPC_AI_Main reflects the current state after
        // each reset.
        npc_main.npc_Alive = character.LifeControl.isLived;
        npc_AI_IKSettings = AI_NPC_IK_Settings.Nothing;
    }

    /// <summary>
    /// Starts the 0.1 s delay that StartRelevant waits out before ordering relevantState and
    /// relevantTaskName.
    /// </summary>
    public void GoRelevant()
    {
        count = 0.0f;
        startRelevant = true;
    }
    public void NPC_Order(AI_NPC_States typo, int task, bool force)
    {
        taskManager.TM_TaskSet(typo, task, force);
    }

    public void NPC_OrderExitTaskManager(AI_NPC_States typo, int task, AI_NPC_ExitOrderTypo exitTypo)
    {
        taskManager.TM_ExitProcess(typo, task, exitTypo);
    }

    private void OnCollisionEnter(Collision col)
    {
        // Only a Player-tagged object carrying VisualGetInCar triggers a push; while its character
        // is in a vehicle the contact is ignored.
        if (col.gameObject.tag == "Player")
        {
            VisualGetInCar car = col.gameObject.GetComponent<VisualGetInCar>();
            if(car != null)
            {
                if (car.CharInVehicle == true)
                {
                    return;
                }

                // The target is set before the task so the push task starts with it.
                freedomHandler.freedomTargetTF = Player.CurrentObjectPlayerControl;
                // Adds Agro_PushHim, then orders the push scenario without force.
                fightHandler.points.PlusAgroPoint(AI_NPC_AgroPoints.Agro_PushHim);
                taskManager.TM_TaskSet(AI_NPC_States.FreedomState, (int)AI_NPC_FreedomScenario.ScenarioPushWithTarget, false);
            }
        }
    }

    /// <summary>
    /// EVENT внешний сигнал
    /// </summary>
    private void NPC_EventFearShooting(GameObject sender)
    {
        if (sender != null)
        {
            // Shots or deaths outside the range ShootsController.CheckDistance accepts are
            // ignored, and so are events this NPC raised itself.
            if (ShootsController.Instance.CheckDistance(character.TF, sender.transform) == true)
            {
                if (sender == gameObject)
                {
                    return;
                }
                fearHandler.points.PlusFearPoint(AI_NPC_FearPoints.Fear_MassivePanic, fearPoints);
                fightHandler.points.PlusAgroPoint(AI_NPC_AgroPoints.Agro_HearsShoot);
            } 
        }
    }

    private void NPC_EventTakeDamage(object sender , DamageArgs args)
    {
        int damage = args.ReceiverDmg;

        // Only hits traced to the player count: the owner's GameObject is checked when there is an
        // owner, otherwise the subject; if that object is null the hit is still processed.
        if (args.Owner != null)
        {
            GameObject owner = args.Owner.GameObj;
            if (owner != null && owner.tag != "Player")
            {
                return;
            }
        }
        else
        {
            GameObject subject = args.Subject;
            if (subject != null && subject.tag != "Player")
            {
                return;
            }
        }
        //out of States
        fearHandler.points.takeDamage = damage;
        fearHandler.points.PlusFearPoint(AI_NPC_FearPoints.Fear_TakeDamage, fearPoints);

        // At HP 25 both Fear_TakeDamage and Fear_LowHP are added; at HP 26 only Fear_TakeDamage.
        if(character.LifeControl.HP <= 25)
        {
            fearHandler.points.PlusFearPoint(AI_NPC_FearPoints.Fear_LowHP, fearPoints);
        }

        fightHandler.points.takeDamage = damage;
        fightHandler.points.PlusAgroPoint(AI_NPC_AgroPoints.Agro_TakeDMG);
        fightHandler.points.PlusAgroPoint(AI_NPC_AgroPoints.Agro_FirstDMG);

        npc_SoundController.SoundPlayHurt();
    }

    private void NPC_EventDeath(GameObject it)
    {
        // TaskDeath is forced on the current state; three seconds later the object is deactivated,
        // which runs OnDisable and unsubscribes everything.
        taskManager.TM_TaskSet(AI_NPC_States.CurrentState, (int)AI_NPC_SimpleTasks.TaskDeath, true);
        StartCoroutine(SetDead());
    }

    private IEnumerator SetDead()
    {
        yield return new WaitForSeconds(3.0f);
        this.gameObject.SetActive(false);
    }

    public void NPC_ExitFromCar()
    {
        count = 0.0f;
        exitCar = true;
    }
    /// <summary>
    /// Each flag runs its timer independently, so more than one can tick in the same frame.
    /// </summary>
    void Update()
    {
        if(pushCar )
        {
            PushCar();
        }
        if(exitCar )
        {
            ExitCar();
        }
        if(startRelevant)
        {
            StartRelevant();
        }
    }

    private void PushCar()
    {
        count += TimeManager.TimeDeltaTime;
        if (count >= 2.5f)
        {
            pushCar = false;
            // When 2.5 s have passed, the task manager resumes only if irresistibleForceActive was
            // set and the NPC is still alive; that flag is cleared here.
            if(irresistibleForceActive && character.LifeControl.isLived)
            {
                irresistibleForceActive = false;
                taskManager.TM_ResumeTask();
            }
        }
    }

    private void ExitCar()
    {
        count += TimeManager.TimeDeltaTime;
        // After 3.4 s the NPC rejoins the walkers: it is registered with WalkerMetaController,
        // WalkerController is enabled before MoveNearLane is called on it, then the stored
        // relevant task is ordered and the vehicle-theft fear and agro points are added.
        if (count >= 3.4f)
        {
            exitCar = false;
            WalkerMetaController.I.InsertPeople(this.gameObject);
            lines.enabled = true;
            character.MoveControl.SetDefault();
            lines.MoveNearLane();
            taskManager.TM_TaskSet(relevantState, relevantTaskName, relevantForce);
            fearHandler.points.PlusFearPoint(AI_NPC_FearPoints.Fear_StealVehicle, fearPoints);
            fightHandler.points.PlusAgroPoint(AI_NPC_AgroPoints.Agro_StealVenchile);
        }
    }

    private void StartRelevant()
    {
        count += TimeManager.TimeDeltaTime;
        // With count reset by GoRelevant, the order fires on the first frame where the summed
        // delta reaches 0.1 s.
        if (count >= 0.1f)
        {
            startRelevant = false;
            taskManager.TM_TaskSet(relevantState, relevantTaskName, relevantForce);
        }
    }

}
