/// <summary>
/// Weapon contract: it is initialized with an owner and weapon info, then attacks. Readiness is
/// given as ints.
/// </summary>
public interface IWeapon
{
	int IsReady { get; }

	int IsAttack { get; }

	void Initialize(IOwner owner, GlobalWeapon wInfo);

	bool Attack();
}
