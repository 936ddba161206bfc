namespace House
{
    /// <summary>
    /// Pays a shop price from the player's money or gems.
    /// </summary>
    public static class ShopPayment
    {
        public static bool CanPay(CurrencyType currency, int price)
        {
            PlayerController.CurrencyControl wallet = PlayerController.I.ControlCurrency;
            return (currency == CurrencyType.GEMS ? wallet.Gems : wallet.Money) >= price;
        }

        public static void Pay(CurrencyType currency, int price)
        {
            PlayerController.CurrencyControl wallet = PlayerController.I.ControlCurrency;
            if (currency == CurrencyType.GEMS)
                wallet.Gems -= price;
            else
                wallet.Money -= price;
        }
    }
}
