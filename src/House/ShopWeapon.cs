/*
 * Shop entry for one weapon kind, sold for money at a price fixed by subtype. Ownership and ammo
 * fullness, read from the player's weapon control, decide whether a purchase buys the weapon, buys
 * ammo or is blocked. Every purchase saves player data before BuyEvent is raised.
 */
using System;

namespace House
{
    /// <summary>
    /// A weapon on sale for money: the first purchase gives the weapon and equips it, later ones a
    /// cage of ammo at a tenth of the price until the ammo is full. BuyEvent reports each purchase.
    /// </summary>
    public class ShopWeapon : IShopModel
    {
        public static event Action<WeaponsSubTypes, WeaponsKinds> BuyEvent;

        const int AmmoPriceDivider = 10;

        public readonly WeaponsSubTypes SubType;
        public readonly WeaponsKinds Kind;

        readonly Model model;

        public ShopWeapon(WeaponsSubTypes subType, WeaponsKinds kind, string name)
        {
            SubType = subType;
            Kind = kind;
            // The model keeps the subtype as Category and the kind as ID.
            model = new Model() { Category = (int)subType, ID = (int)kind, Name = name, Price = PriceOf(subType), Currency = CurrencyType.MONEY };
        }

        static int PriceOf(WeaponsSubTypes subType)
        {
            // Shotgun and rifle share a price; any subtype not listed costs 0.
            switch (subType)
            {
                case WeaponsSubTypes.PISTOL:
                    return 1000;
                case WeaponsSubTypes.SUBMACHINE:
                    return 2000;
                case WeaponsSubTypes.SHOTGUN:
                case WeaponsSubTypes.RIFLE:
                    return 3000;
                case WeaponsSubTypes.SNIPER:
                    return 5000;
                default:
                    return 0;
            }
        }

        public Model GetModel
        {
            get { return model; }
        }

        public CurrencyType GetCurrency()
        {
            return model.Currency;
        }

        public int GetPrice(CurrencyType Currency)
        {
            // Integer division: once owned, a 3000 rifle sells ammo at 300 and a pistol at 100.
            return IsBought() ? model.Price / AmmoPriceDivider : model.Price;
        }

        public bool IsBought()
        {
            return PlayerController.I.ControlWeapon.CheckAvailable(Kind);
        }

        public StatusModelShop GetStatus(CurrencyType Currency)
        {
            if (model.Available == 0)
                return StatusModelShop.Unavailable;
            // A weapon that is owned but not full of ammo falls through, so the entry stays on
            // sale for ammo.
            if (IsBought() && PlayerController.I.ControlWeapon.IsFullAmmo(Kind))
                return StatusModelShop.Bought;
            return PlayerController.I.ControlCurrency.Money >= GetPrice(Currency) ? StatusModelShop.CanBuy : StatusModelShop.NoMoney;
        }

        public bool Buy(CurrencyType Currency)
        {
            if (GetStatus(Currency) != StatusModelShop.CanBuy)
                return false;
            // The price is read before the weapon is added, so the first purchase charges the full
            // price; adding first would charge the ammo price instead.
            PlayerController.I.ControlCurrency.Money -= GetPrice(Currency);
            PlayerWeaponControl weapons = PlayerController.I.ControlWeapon;
            // Still checked before AddWeapon, so this branch matches the price just charged.
            if (IsBought())
            {
                weapons.AddWeaponCages(Kind, 1);
            }
            else
            {
                // A new weapon is added, chosen in its family and made current, so it is in hand
                // right after purchase.
                weapons.AddWeapon(Kind);
                weapons.ChooseWeaponInFamily(Kind);
                weapons.SetCurrentWeapon(Kind);
            }
            StaticData.SavePlayerData();
            if (BuyEvent != null)
                BuyEvent(SubType, Kind);
            return true;
        }
    }
}
