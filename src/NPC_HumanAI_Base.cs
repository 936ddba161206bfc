/*
 * Holds the state the human NPC components share: a link to NPC_AI_Main, a list of weapon entries,
 * and dictionaries keyed by state, scenario, task and point enums whose keys another component
 * fills. SetRNDoptions reads the two random-on-start flags on NPC_AI_Main and, for each one set,
 * overwrites that setting with a random pick. npc_main is fetched in Awake, so SetRNDoptions needs
 * Awake to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain data record for one weapon an NPC can use; AddEquipment builds these into the weapon list.
/// </summary>
public class AI_EquipmentWeapon
{
    public WeaponsKinds name;
    public AI_EquipmentType type;
    public float attackSpeed;
    public float weapDMG;

    /// <summary>
    /// The damage arrives as an int and is stored in the float field weapDMG.
    /// </summary>
    public AI_EquipmentWeapon(WeaponsKinds newName, AI_EquipmentType newType, float newAtkSpeed, int newWeapDMG)
    {
        name = newName;
        type = newType;
        attackSpeed = newAtkSpeed;
        weapDMG = newWeapDMG;
    }
}

public class NPC_HumanAI_Base : MonoBehaviour
{
    //доступ к зависимостям
    [HideInInspector]
    public NPC_AI_Main npc_main;

    //список доступного оружия
    public List<AI_EquipmentWeapon> weapon = new List<AI_EquipmentWeapon>();

    //состояния NPC
    public Dictionary<AI_NPC_States, bool> dict_States = new Dictionary<AI_NPC_States, bool>();
    //задания свободы
    public Dictionary<AI_NPC_FreedomScenario, bool> dict_FreedomTasks = new Dictionary<AI_NPC_FreedomScenario, bool>();
    //задания страха
    public Dictionary<AI_NPC_FearScenario, bool> dict_FearTasks = new Dictionary<AI_NPC_FearScenario, bool>();
    //задания агра
    public Dictionary<AI_NPC_FightScenario, bool> dict_FightTasks = new Dictionary<AI_NPC_FightScenario, bool>();

    //ПРОСТЫЕ ЗАДАНИЯ
    public Dictionary<AI_NPC_SimpleTasks, bool> dict_SimpleTasks = new Dictionary<AI_NPC_SimpleTasks, bool>();

    //ОЧКИ СТРАХА
    public Dictionary<AI_NPC_FearPoints, bool> dict_FearPoints = new Dictionary<AI_NPC_FearPoints, bool>();

    //ОЧКИ АГРА
    public Dictionary<AI_NPC_AgroPoints, bool> dict_AgroPoints = new Dictionary<AI_NPC_AgroPoints, bool>();

    protected virtual void Awake()
    {
        //Инициализация
        npc_main = GetComponent<NPC_AI_Main>();
    }

    protected virtual void Start()
    {

    }

    //--{-Режим случайного поведения. ИСПОЛЬЗУЕТСЯ В SetRNDoptions-}
    private void NPC_HumanGetRNDBehavior()
    {
        // The int overload of Random.Range excludes the upper bound, so the roll is 0 to 98: 0..15
        // (16 values) gives Aggresive, 16..50 (35 values) Neutral, 51..98 (48 values) Cowardly; a
        // roll of 50 lands in Neutral. The ranges don't overlap, so exactly one branch assigns.
        int rnd_BehaviorSet = UnityEngine.Random.Range(0, 99);
        if (rnd_BehaviorSet <= 15)
        {
            //Очень агро
            npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Aggresive;
        }
        if (rnd_BehaviorSet > 15 & rnd_BehaviorSet <= 50)
        {
            //Спокойный
            npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Neutral;
        }
        if (rnd_BehaviorSet > 50)
        {
            //Трус
            npc_main.npc_AI_Behavior = NPC_AI_MBehavior.Cowardly;
        }
    }

    //--{-Режим случайного голоса. ИСПОЛЬЗУЕТСЯ В SetRNDoptions-}
    private void NPC_HumanGetRNDvoice()
    {
        // Range(0, 3) yields 0, 1 or 2, one per voice below, so every roll assigns a voice.
        int rnd_VoiceSet = UnityEngine.Random.Range(0, 3);
        if (rnd_VoiceSet == 0)
        {
            npc_main.npc_AI_VoiceSelect = NPC_AI_MVoiceSelector.Voice1;
        }
        if (rnd_VoiceSet == 1)
        {
            npc_main.npc_AI_VoiceSelect = NPC_AI_MVoiceSelector.Voice2;
        }
        if (rnd_VoiceSet == 2)
        {
            npc_main.npc_AI_VoiceSelect = NPC_AI_MVoiceSelector.Voice3;
        }
    }

    /// <summary>
    /// Each flag is checked on its own, so behavior and voice are randomized independently; with
    /// both off, NPC_AI_Main keeps its Inspector values.
    /// </summary>
    public void SetRNDoptions(NPC_AI_MBehavior behaviorSet)
    {
        if(npc_main.npc_AI_RandomBehaviorOnStart == true)
        {
            NPC_HumanGetRNDBehavior();
        }

        if (npc_main.npc_AI_RandomVoiceOnStart == true)
        {
            NPC_HumanGetRNDvoice();
        }
    }

    /// <summary>
    /// Передача данных о доступной оружии
    /// </summary>
    public void AddEquipment(WeaponsKinds name, AI_EquipmentType type, float atkSpeed, int dmg)
    {
        weapon.Add(new AI_EquipmentWeapon(name, type, atkSpeed, dmg));
    }
}
