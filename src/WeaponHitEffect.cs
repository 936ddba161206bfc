/// <summary>
/// Weapon hit effects. None is -1, so the default value 0 is Bullet.
/// </summary>
public enum WeaponHitEffect
{
	None = -1,
	Bullet
}
