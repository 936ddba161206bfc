/// <summary>
/// Owner types. Character is the only member, with value 0.
/// </summary>
public enum TypeOwner
{
	Character
}
