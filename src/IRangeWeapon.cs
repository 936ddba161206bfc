/// <summary>
/// Ranged weapon that adds reload, fire, ammo, info and a view. The reload state is given as ints.
/// </summary>
public interface IRangeWeapon : IWeapon
{
	int CanReload { get; }

	int IsReload { get; }

	IAmmo Ammo { get; }

	IRangeWeaponInfo Info { get; }

	IViewFireArm GetView { get; }

	bool Reload();

	void InstantlyReload();

	bool Fire();
}
