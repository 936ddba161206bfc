// common consts for anim
public class CommonCharacterInfo
{
    // layers
	public const int UpLayer = 1;

	/// <summary>
	/// Animator layer indices. DownLayer takes the move, fall and fight cross-fades, and FallState
	/// sets the UpLayer weight to 0 during a fall and restores it on exit.
	/// </summary>
	public const int DownLayer = 0;

	public const float IdleSqr = 0f;
	public const float WalkSqr = 0.25f;
	public const float RunSqr = 1f;

	/// <summary>
	/// Indexed by (int)TypeLinearMove in MoveState.Update to scale the blend values: 0, 0.5 and 1
	/// for indices 0 to 2.
	/// </summary>
	public static readonly float[] Speed = new float[] { IdleSqr, 0.5f, RunSqr };
}

/// <summary>
/// Each count is the number of values Enum.GetValues reports. These counts size arrays that are
/// indexed by casting the enum to int.
/// </summary>
public class CountEnums
{
    // GENERAL
    public static readonly int CountEnvironmentStates = System.Enum.GetValues(typeof(EnvironmentCharacterState)).Length;
    public static readonly int CountCharacterMoveStates = System.Enum.GetValues(typeof(CharacterMoveState)).Length;
    public static readonly int CountCharacterGroundStates = System.Enum.GetValues(typeof(CharacterGroundState)).Length;
    public static readonly int CountCharacterMoveTypes = System.Enum.GetValues(typeof(CharacterMoveType)).Length;
    public static readonly int CountCharacterFallStates = System.Enum.GetValues(typeof(CharacterFallState)).Length;
    public static readonly int CountCharacterFightStates = System.Enum.GetValues(typeof(CharacterFightState)).Length;
    public static readonly int CountTypeLinearMove = System.Enum.GetValues(typeof(TypeLinearMove)).Length;
    public static readonly int CountCharacerAirState = System.Enum.GetValues(typeof(CharacerAirState)).Length;
}
