    /// <summary>
    /// Readable and writable integer balances for money and gems.
    /// </summary>
    public interface ICurrencyCash
{
    int Money { get; set; }
    int Gems { get; set; }
}
