/// <summary>
/// Window states None, Show and Hide. None is the default value.
/// </summary>
public enum WindowState
{
	None,
	Show,
	Hide
}
