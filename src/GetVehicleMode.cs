/// <summary>
/// Stages named for getting into and out of a vehicle seat; None is the default 0.
/// </summary>
public enum GetVehicleMode
{
    None,
    Detect,
    Seat,
    SeatProcess,
    StandUpProcess,
}
