/// <summary>
/// Projectile kinds Bullet, Shotgun and Rocket, numbered 0 to 2.
/// </summary>
public enum ProjectileType
{
	Bullet,
	Shotgun,
	Rocket
}
