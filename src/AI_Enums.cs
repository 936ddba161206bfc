/// <summary>
/// Enumerations for NPC AI: triggers that raise fear or aggression, the top-level state, scenarios
/// for fear, fight and freedom states, simple tasks, zones, look-at settings, equipment kinds and
/// exit orders.
/// </summary>
public enum AI_NPC_FearPoints
{
    Fear_LowHP, // 0
    Fear_MassivePanic, // 1
    Fear_ShootsRandomPlus, // 2
    Fear_StealVehicle, // 3
    Fear_OnTarget, // 4
    Fear_TakeDamage, // 5
    Fear_Something, // 6
    /// <summary>
    /// Null is not last here, so with default numbering it is 7 and Fear_Never is 8, as the
    /// trailing comments record.
    /// </summary>
    Null, // 7
    Fear_Never, // 8
}

public enum AI_NPC_AgroPoints
{
    Agro_TakeDMG, // 0
    Agro_FirstDMG, // 1
    Agro_HearsShoot, // 2
    Agro_StealVenchile, // 3
    Agro_Something, // 4
    Agro_PushHim, // 5
    /// <summary>
    /// Null comes last, at 6.
    /// </summary>
    Null, // 6
}

public enum AI_NPC_States
{
    CurrentState,
    FearState,
    FightingState,
    FreedomState,
    NullState,
}

public enum AI_NPC_FightScenario
{
    /// <summary>
    /// Null is 0, so a default-initialised field of this type reads as Null.
    /// </summary>
    Null,
    ScenarioFight,
}

public enum AI_NPC_SimpleTasks
{
    TaskDeath,
    TaskCarPushMe,
    TaskInverseLine,
    TaskLostLine,
    TaskExitCar,
    NullTask,
}

public enum AI_NPC_FearScenario
{
    /// <summary>
    /// Null is 0 here too, so an unset fear scenario defaults to Null.
    /// </summary>
    Null, // 0
    ScenarioFearAndLineRun, // 1
    ScenarioFearStopAndScream, // 2
    ScenarioFearAndNotLineRun, // 3
    ScenarioRandomFear // 4
}

public enum AI_NPC_FreedomZones
{
    FreeSpace,
    PersonalSpace
}

public enum AI_NPC_FearZones
{
    DangerZone,
    SafeZone
}

public enum AI_NPC_FreedomScenario
{
    /// <summary>
    /// Null is 0, and ScenarioDefaulTask ends the list at 8.
    /// </summary>
    Null, //0
    ScenarioWalkOnCity, // 1
    ScenarioAgressiveAttack, // 2
    ScenarioLookAtTF, // 3
    ScenarioPushWithTarget, // 4
    ScenarioStopAndAfterSay, // 5
    ScenarioSaySomething, // 6
    ScenarioIdle, // 7
    ScenarioDefaulTask // 8
}

public enum AI_NPC_IK_Settings
{
    LookAtTF,
    Nothing
}

public enum AI_EquipmentType
{
    MeleeWeap,
    RangeWeap,
    OtherWeap,
}

public enum AI_NPC_ExitOrderTypo
{
    SwitchState,
    ExitToRelevant,
    OnlyExit,
    Null,
}
