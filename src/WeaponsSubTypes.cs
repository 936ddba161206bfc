/// <summary>
/// MELEE is 0, and FISTS (8) is a separate value from MELEE.
/// </summary>
public enum WeaponsSubTypes
{
	MELEE,
	SUBMACHINE,
	PISTOL,
	SHOTGUN,
	RIFLE,
	SNIPER,
	GRENADE,
	LAUNCHER,
	FISTS,
	SPECIAL
}
