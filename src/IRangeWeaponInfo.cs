/// <summary>
/// Adds reload and fire times to the inherited attack time.
/// </summary>
public interface IRangeWeaponInfo : IWeaponInfo
{
	float ReloadTime { get; }

	float FireTime { get; }
}
