/// <summary>
/// Ways to remove a motorcycle visual. Force is 0, so it is the default.
/// </summary>
public enum MotoVisualRemove
{
	Force,
	Standart,
	Fall,
	StayStill
}
