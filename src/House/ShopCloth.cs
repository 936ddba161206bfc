/*
 * Shop entry for a cloth kind, priced in money, whose ownership is read from the player's clothes
 * control. A purchase takes the money, equips the cloth and saves player data, then raises
 * BuyEvent.
 */
using System;

namespace House
{
    /// <summary>
    /// A cloth on sale: bought once for money, then owned and worn. BuyEvent reports the bought
    /// cloth's subtype.
    /// </summary>
    public class ShopCloth : ClothModel, IShopModel
    {
        public static event Action<ClothesSubTypes> BuyEvent;

        public readonly ClothesSubTypes SubType;

        public ShopCloth(ClothesSubTypes subType, ClothKinds kind, int price)
        {
            SubType = subType;
            Kind = kind;
            // Init runs first; price, currency and the availability flags are written after it, so
            // they win over whatever it sets.
            Init();
            GetModel.Price = price;
            GetModel.Currency = CurrencyType.MONEY;
            Available = Visible = 1;
        }

        public CurrencyType GetCurrency()
        {
            return GetModel.Currency;
        }

        /// <summary>
        /// The currency argument is ignored; the price is always the money price.
        /// </summary>
        public int GetPrice(CurrencyType Currency)
        {
            return GetModel.Price;
        }

        public bool IsBought()
        {
            return PlayerController.I.ControlCloth.GetClothStatus(Kind);
        }

        public StatusModelShop GetStatus(CurrencyType Currency)
        {
            // Checked in order: unavailable, owned, then affordability; with price 500 and money
            // 500 the status is CanBuy, since the comparison is inclusive.
            if (GetModel.Available == 0)
                return StatusModelShop.Unavailable;
            if (IsBought())
                return StatusModelShop.Bought;
            return PlayerController.I.ControlCurrency.Money >= GetPrice(Currency) ? StatusModelShop.CanBuy : StatusModelShop.NoMoney;
        }

        public bool Buy(CurrencyType Currency)
        {
            // Only a CanBuy status proceeds, so owned or unaffordable cloth leaves money untouched
            // and returns false.
            if (GetStatus(Currency) != StatusModelShop.CanBuy)
                return false;
            PlayerController.I.ControlCurrency.Money -= GetPrice(Currency);
            PlayerController.I.ControlCloth.AddClothesAndSetInSlot(Kind);
            StaticData.SavePlayerData();
            if (BuyEvent != null)
                BuyEvent(SubType);
            return true;
        }
    }
}
