/// <summary>
/// Surface materials a projectile hit can show. Concrete is 0, so it is the default.
/// </summary>
public enum ProjectileHitEffect
{
	Concrete,
	Meat,
	Metal,
	Wood,
	Dirt,
	Sand
}
