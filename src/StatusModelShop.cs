/// <summary>
/// A shop item's state; the value indexes the shop's statusMessage. Bought is the end of buying:
/// a cloth owned, a weapon owned with full ammo.
/// </summary>
public enum StatusModelShop
{
    Unavailable,
    CanBuy,
    Bought,
    NoMoney
}
