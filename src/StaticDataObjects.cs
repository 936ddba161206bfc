/// <summary>
/// The static catalogues; each part of the game adds its own in a partial file.
/// </summary>
public static partial class StaticDataObjects
{
    public static readonly WeaponStaticData Weapons = new WeaponStaticData();
}
