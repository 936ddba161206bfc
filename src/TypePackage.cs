/// <summary>
/// Two kinds of package this enum holds: FirstAid and Armor.
/// </summary>
public enum TypePackage
{
    FirstAid,
    Armor
}
