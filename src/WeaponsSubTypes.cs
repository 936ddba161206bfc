/// <summary>
/// MELEE is 0, and FISTS (8) is a separate value from MELEE. NONE (-1) is the subtype reported
/// when no weapon is held, and MELEE_FIST names the fists as the melee fallback.
/// </summary>
public enum WeaponsSubTypes
{
	NONE = -1,
	MELEE,
	SUBMACHINE,
	PISTOL,
	SHOTGUN,
	RIFLE,
	SNIPER,
	GRENADE,
	LAUNCHER,
	FISTS,
	SPECIAL,
	MELEE_FIST = FISTS
}
