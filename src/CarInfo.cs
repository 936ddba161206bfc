/// <summary>
/// A GroundVehicle that exposes its linkToController as a GtaStyleCarController named Controller.
/// </summary>
public class CarInfo : GroundVehicle
{
    public GtaStyleCarController Controller { get { return linkToController; } }
}
