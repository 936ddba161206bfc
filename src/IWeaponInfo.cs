/// <summary>
/// Base weapon info that holds only the attack time.
/// </summary>
public interface IWeaponInfo
{
	float AttackTime { get; }
}
