/// <summary>
/// What a projectile carries from its weapon. Instantly projectiles check their whole MaxDistance
/// in one step; the others fly at Speed until LifeTime runs out.
/// </summary>
public struct ProjectileData
{
    public float Speed;
    public float Damage;
    public float Impulse;
    public int TypeWeapon;
    public bool Instantly;
    public float MaxDistance;
    public float LifeTime;
}
