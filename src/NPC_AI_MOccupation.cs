/// <summary>
/// NPC occupations numbered 0 to 5. ItsEmpty comes last, at value 6.
/// </summary>
public enum NPC_AI_MOccupation
{
	Cop,
	Townspeople,
	Bandit,
	BurgerBoy,
	Homeless,
	Driver,
	ItsEmpty
}
