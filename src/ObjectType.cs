/// <summary>
/// The kind of building a MapInteractiveObject leads into.
/// </summary>
public enum ObjectType
{
    CLOTHES_SHOP,
    WEAPON_SHOP,
    GARAGE
}
