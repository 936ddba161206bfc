/// <summary>
/// Vehicle detail parts Door, Wheel and Headlight, numbered 0 to 2.
/// </summary>
public enum TypeVehicleDetails
{
	Door,
	Wheel,
	Headlight
}
