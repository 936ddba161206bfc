/*
 * Sniper control states Off, On and Aim. Off is the default.
 */
namespace Weapons
{
	public enum SniperControlState
	{
		Off,
		On,
		Aim
	}
}
