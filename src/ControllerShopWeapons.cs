/*
 * Weapon-shop counterpart of the clothes shop. It registers under WEAPON_SHOP and looks items up
 * through the base SelectItem.
 */
using House;
using System;

using UnityEngine;

public sealed class ControllerShopWeapons : ControllerShop<ShopWeaponCategory, ShopWeapon>
{
    protected override void Init()
    {
        Type = ShopType.WEAPONS;
        WelcomeMessage = StaticData.RUL ? "ВЫ ХОТИТЕ ЗАЙТИ В ОРУЖЕЙНУЮ?" : "DO YOU WANT TO ENTER WEAPON SHOP?";
        // The third label reads Limit, where the clothes shop has Bought.
        statusMessage = new string[] { StaticData.RUL ? "Недоступно" : "Unavailable", string.Empty, StaticData.RUL ? "Лимит" : "Limit", string.Empty };
        ControllerEnterToBuilding.I.RegistryController(ObjectType.WEAPON_SHOP, this);
    }

    public ShopWeapon SelectModelWeaponByType(WeaponsSubTypes subType, WeaponsKinds type)
    {
        // The third argument is fixed at zero, as in the clothes lookup.
        return SelectItem((int)subType, (int)type, 0);
    }
}
