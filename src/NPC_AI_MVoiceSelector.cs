/// <summary>
/// Three NPC voices numbered 0 to 2. ItsEmpty is at value 3.
/// </summary>
public enum NPC_AI_MVoiceSelector
{
	Voice1,
	Voice2,
	Voice3,
	ItsEmpty
}
