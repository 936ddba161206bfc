/// <summary>
/// Task states from NONE at 0 through ABANDONED at 5.
/// </summary>
public enum TaskDefStates
{
	NONE,
	START,
	COMPLETE,
	CANCEL,
	FAIL,
	ABANDONED
}
