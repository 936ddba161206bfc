using House;
using UnityEngine;
using Xunit;

public class ShopsTests
{
    static ControllerShopWeapons WeaponShop
    {
        get { return ControllerEnterToBuilding.I.GetComponentInChildren<ControllerShopWeapons>(); }
    }

    static int Available(WeaponsSubTypes type)
    {
        return WeaponShop.GetCategoriesList().Find(c => c.Category == type).Available;
    }

    [Fact]
    public void WeaponCategoriesKeepTheirLocksAndAnUnlockIsSaved()
    {
        City.Start();
        Assert.Equal(1, Available(WeaponsSubTypes.PISTOL));
        Assert.Equal(0, Available(WeaponsSubTypes.RIFLE));

        WeaponShopEnabler.I.SetAvailableCategory(WeaponsSubTypes.RIFLE);
        City.Start(false);

        Assert.Equal(1, Available(WeaponsSubTypes.RIFLE));
        Assert.Equal(0, Available(WeaponsSubTypes.SNIPER));
    }
}
