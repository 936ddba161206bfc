/// <summary>
/// NPC life form: Human is the default value, and Other is the only alternative.
/// </summary>
public enum NPC_AI_MLifeForm
{
	Human,
	Other
}
