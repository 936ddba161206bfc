/// <summary>
/// The static catalogues of weapons, vehicles and clothes.
/// </summary>
public static class StaticDataObjects
{
    public static readonly WeaponStaticData Weapons = new WeaponStaticData();
    public static readonly CarStaticData Cars = new CarStaticData();
    public static readonly MotoStaticData Moto = new MotoStaticData();
    public static readonly ClothStaticData Clothes = new ClothStaticData();
}
