/*
 * Defines the clothes shop controller and two small holders for window data. Init sets the shop
 * type, the welcome text and the status labels, then registers the controller under the
 * clothes-shop object type. Lookups cast the enum pair to ints for the base SelectItem.
 */
using System;
using UnityEngine;

using House;
using UnityEngine.AI;
using UnityEngine.UI;

public class UIDataItemsWindow
{
    public Model Item;
}

public class UIDataCategoriesWindow
{
    public DataCategory[] Categories;
}

public sealed class ControllerShopClothes : ControllerShop<ShopClothCategory, ShopCloth>
{
    protected override void Init()
    {
        Type = ShopType.CLOTHES;
        // StaticData.RUL picks the Russian text over the English one.
        WelcomeMessage = StaticData.RUL ? "ВЫ ХОТИТЕ ЗАЙТИ В МАГАЗИН ОДЕЖДЫ?" : "DO YOU WANT TO ENTER CLOTHES SHOP?";
        // Of the four labels, only the first and third carry text.
        statusMessage = new string[] { StaticData.RUL ? "Недоступно" : "Unavailable", string.Empty, StaticData.RUL ? "Куплено" : "Bought", string.Empty };
        ControllerEnterToBuilding.I.RegistryController(ObjectType.CLOTHES_SHOP, this);
    }

    public ShopCloth SelectModelClothByType(ClothesSubTypes subType, ClothKinds type)
    {
        return SelectItem((int)subType, (int)type,0);
    }
}
