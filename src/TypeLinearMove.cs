/// <summary>
/// Linear movement kinds Idle, Walk and Run, numbered 0 to 2.
/// </summary>
public enum TypeLinearMove
{
	Idle,
	Walk,
	Run
}
