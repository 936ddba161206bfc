/// <summary>
/// Motorcycle kinds, numbered 0 to 5 in the order they are declared.
/// </summary>
public enum MotoKinds
{
	AngryAndy,
	VeryAngryAndy,
	FlashXBoosted,
	DustInvader,
	Jumper,
	FlashA
}
