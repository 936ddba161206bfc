/// <summary>
/// Enumerations for a character's movement, air, combat, cover, fall, weapon handling and ground
/// states, plus animator event codes, drop types and surroundings.
/// </summary>
public enum CharacterMoveState {
    Stand,
    Crouch
}

public enum CharacerAirState {
    None,
    Fall,
    Jump
}

public enum CharacterCombatState {
    None,
    Melee,
    Range,
    Switch
}

public enum CharacterWaterState {
    None,
}

public enum CharacterMoveType
{
    None,
    Linear,
    Free2D,
    Cover,
}

public enum CharacterCoverState
{
    None,
    Stay,
    RightOut,
    LeftOut,
    UpOut
}

public enum CharacterJumpState {
    /// <summary>
    /// LAST follows Jump and has the value 1.
    /// </summary>
    Jump,
    LAST
}

public enum CharacterFallState {
    None,
    Fall,
    FallBack,
    GetUp
}

public enum CharacterFightState {
    None,
    Fight
}

public enum CharacterWeaponCombat
{
    Relax,
    Combat,
    Aim,
    Attack,
    Reload,
    BetweenAttacks,
    PickUpWeapon,
    ReturnBackWeapon
}

public enum CharacterGroundState {
    Temp,
    Move,
    Fall,
    Jump,
    Fight,
    PrepareFight,
    /// <summary>
    /// None is last here, at 6, so the default value of this type is Temp rather than None.
    /// </summary>
    None
}

public enum CharacterEventAnimator {
    /// <summary>
    /// Values are explicit with gaps at 0 and 2, so default(CharacterEventAnimator) is 0 and
    /// matches no named member.
    /// </summary>
    GetUp = 1,
    Attack = 3,
    FallState = 4,
    VehicleGetOut = 5,
    MoveExit = 6,
    CrouchStart = 7
}

public enum CharacterDropType {
    Money,
    Gems,
    Weapon
}

public enum EnvironmentCharacterState {
    Ground,
    Air,
    Water
}
