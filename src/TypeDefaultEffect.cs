/// <summary>
/// Default effect kind: Damage at 0 or Force at 1.
/// </summary>
public enum TypeDefaultEffect
{
	Damage,
	Force
}
