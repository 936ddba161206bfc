/// <summary>
/// NPC behavior options. ItsEmpty comes last, at value 3, after the three behaviors.
/// </summary>
public enum NPC_AI_MBehavior
{
	Aggresive,
	Neutral,
	Cowardly,
	ItsEmpty
}
