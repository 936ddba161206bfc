/// <summary>
/// Animation override choice. Override is 0, so it is the default value.
/// </summary>
public enum StateOverrideAnimation
{
	Override,
	None
}
