/// <summary>
/// Human NPC sound kinds, from death at 0 to sayquestion at 7.
/// </summary>
public enum NPC_HumanSoundList
{
	death,
	fear,
	hurt,
	target,
	push,
	sayhello,
	sayagro,
	sayquestion
}
