/// <summary>
/// Dialog button kinds numbered 0 to 4, with Accept first.
/// </summary>
public enum TypeButton
{
	Accept,
	Cancel,
	Exit,
	Error,
	Abandoned
}
