/// <summary>
/// Attack kind: Strike, which is the default, or Shoot.
/// </summary>
public enum TypeAttack
{
	Strike,
	Shoot
}
