/// <summary>
/// Neck is last (6), and adding a member before it renumbers the later ones.
/// </summary>
public enum TypeCharacterLimb
{
	Head,
	Hand,
	Leg,
	Foot,
	Arm,
	Body,
	Neck
}
