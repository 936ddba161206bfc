/// <summary>
/// Neck is 6, and adding a member before it renumbers the later ones.
/// </summary>
public enum TypeCharacterLimb
{
	Head,
	Hand,
	Leg,
	Foot,
	Arm,
	Body,
	Neck,
	Heart,
	Liver,
	Kidneys,
	Tommy
}
