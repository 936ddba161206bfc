/// <summary>
/// User responses with None at 0, followed by Ignore, Accept, Cancel and Exit.
/// </summary>
public enum UserAction
{
	None,
	Ignore,
	Accept,
	Cancel,
	Exit
}
