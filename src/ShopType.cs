/// <summary>
/// Kinds of shop: clothes and weapons.
/// </summary>
public enum ShopType
{
    CLOTHES,
    WEAPONS
}
