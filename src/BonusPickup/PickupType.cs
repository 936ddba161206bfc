/*
 * Kinds of bonus pickup. None is 0, so it is the default value.
 */
namespace BonusPickup
{
	public enum PickupType
	{
		None,
		Health,
		Armor,
		Antipolice,
		Gem
	}
}
