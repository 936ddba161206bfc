/// <summary>
/// Each star has an explicit value: 5, 20, 100, 1000 and 2000.
/// </summary>
public enum RatingForStar
{
	FirstStar = 5,
	SecondStar = 20,
	ThirdStar = 100,
	FourthStar = 1000,
	FithStar = 2000
}
