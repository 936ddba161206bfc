/// <summary>
/// The two currencies prices are paid in: MONEY and GEMS.
/// </summary>
public enum CurrencyType
{
    MONEY,
    GEMS
}
