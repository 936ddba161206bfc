/// <summary>
/// Passenger role filter. NoMatter is the default and comes before Driver and Passenger.
/// </summary>
public enum TypeOfPassengers
{
	NoMatter,
	Driver,
	Passenger
}
