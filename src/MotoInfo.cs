/// <summary>
/// A GroundVehicle subtype that adds no members of its own.
/// </summary>
public class MotoInfo : GroundVehicle
{
}
