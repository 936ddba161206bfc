/// <summary>
/// Offer kinds with explicit values. None is -1, so the default value 0 is RemoveCrimeLevel.
/// </summary>
public enum TypeOffer
{
	None = -1,
	RemoveCrimeLevel = 0,
	RepairCar = 1,
	RepairTank = 2,
	FillMoney = 3,
	FillHealth = 4,
	FillArmor = 5,
	FillAmmo = 6,
	FillHpAndAmmo = 7,
	GetTank = 8
}
