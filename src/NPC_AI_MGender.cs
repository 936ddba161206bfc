/// <summary>
/// NPC gender options. ItsEmpty comes last, at value 2.
/// </summary>
public enum NPC_AI_MGender
{
	Male,
	Female,
	ItsEmpty
}
