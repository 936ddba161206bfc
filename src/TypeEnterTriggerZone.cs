/// <summary>
/// Who can enter a trigger zone: the player, the player's vehicle, either one, or Unique.
/// </summary>
public enum TypeEnterTriggerZone
{
	Player,
	PlayerVehicle,
	PlayerOrPlayerVehicle,
	Unique
}
