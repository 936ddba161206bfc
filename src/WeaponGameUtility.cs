/// <summary>
/// Formats ammo as CurCountAmmoInCage, a slash, then CountAmmo or a dash when ammo is unlimited,
/// e.g. "12/90" or "12/-".
/// </summary>
public class WeaponGameUtility
{
	public static string GetViewAmmo(AmmoInfo ammo)
	{
		string text = ammo.CurCountAmmoInCage + "/";
		text += (ammo.UnlimitAmmo ? "-" : ammo.CountAmmo.ToString());
		return text;
	}
}
