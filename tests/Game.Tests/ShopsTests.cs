/*
 * Drives the city's weapon and clothes shops through their UI as a player would. A door trigger
 * raises the enter panel, buttons are clicked by object name through Program.Command, and Engine
 * steps let frames run between actions. The helpers read the weapon shop from the building
 * controller's children and read shop labels by object name. Each test begins with City.Start().
 * City.Start(false) is a second start whose assertions expect saved state (money, unlocks, bought
 * items) to survive, and Engine.Quit comes before it wherever purchases must persist.
 */
using House;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopsTests
{
    static ControllerShopWeapons WeaponShop
    {
        // Looked up again on every use, so it always returns the shop instance that exists now,
        // including after a second start.
        get { return ControllerEnterToBuilding.I.GetComponentInChildren<ControllerShopWeapons>(); }
    }

    static int Available(WeaponsSubTypes type)
    {
        // List.Find gives null for a category missing from the list, and reading Available then
        // throws.
        return WeaponShop.GetCategoriesList().Find(c => c.Category == type).Available;
    }

    // The player walks into the door's zone, as the engine reports it, and goes in.
    static void Enter(string door)
    {
        // SendMessage calls the door's OnTriggerEnter directly with the player's collider, so no
        // physics contact has to happen.
        GameObject.Find(door).SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
        Engine.Step();
        Program.Command("click EnterHouseApply");
        Engine.Step();
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void AtADoorThePanelAsksAndApplyOpensTheBuilding()
    {
        City.Start();
        GameObject.Find("WeaponShopDoor").SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
        Assert.Equal(WeaponShop.WelcomeMessage, Text("EnterHouseMessage"));
        // Cancel must close the panel without entering: afterwards neither the panel nor the shop
        // UI can be found.
        Program.Command("click EnterHouseCancel");
        Assert.Null(GameObject.Find("EnterHousePanel"));
        Assert.Null(GameObject.Find("WeaponShopUI"));

        Enter("WeaponShopDoor");
        Assert.NotNull(GameObject.Find("WeaponShopUI"));
        Program.Command("click WeaponShopBack");
        Assert.Null(GameObject.Find("WeaponShopUI"));

        Enter("GarageEntrance");
        Assert.NotNull(GameObject.Find("GarageInside"));
        // Turning the interactive objects off is expected to take the garage interior down with
        // them.
        ControllerInteractiveObjects.I.Active(false);
        Assert.Null(GameObject.Find("GarageInside"));
    }

    [Fact]
    public void WeaponCategoriesKeepTheirLocksAndAnUnlockIsSaved()
    {
        City.Start();
        // At a fresh start only pistols are unlocked (1) and rifles are locked (0).
        Assert.Equal(1, Available(WeaponsSubTypes.PISTOL));
        Assert.Equal(0, Available(WeaponsSubTypes.RIFLE));

        WeaponShopEnabler.I.SetAvailableCategory(WeaponsSubTypes.RIFLE);
        // After the second start the rifle unlock must still be there, while the next category,
        // sniper, stays locked.
        City.Start(false);

        Assert.Equal(1, Available(WeaponsSubTypes.RIFLE));
        Assert.Equal(0, Available(WeaponsSubTypes.SNIPER));
    }

    [Fact]
    public void ABoughtWeaponIsEquippedPaidForAndKeptAfterARestart()
    {
        City.Start();
        // 1500 covers the first pistol once. The 500 left afterwards shows it cost 1000, and 500
        // is too little for the laser model, so the second Buy changes nothing.
        PlayerController.I.ControlCurrency.Money = 1500;
        WeaponsKinds bought = WeaponsKinds.Fists;
        // The handler records the kind passed with the shop's buy event; Fists is only the
        // starting value, so a missed event shows as a mismatch.
        ShopWeapon.BuyEvent += (type, kind) => bought = kind;
        Enter("WeaponShopDoor");
        Assert.Equal("G-17", Text("WeaponShopItemName"));
        Assert.Equal("1/4", Text("WeaponShopItemNumber"));

        Program.Command("click WeaponShopBuy");

        Assert.Equal(500, PlayerController.I.ControlCurrency.Money);
        Assert.Equal(WeaponsKinds.G_17, bought);
        Assert.Equal(WeaponsKinds.G_17, PlayerController.I.ControlWeapon.CurrentTypeWeapon);
        Program.Command("click WeaponShopNext");
        Assert.Equal("G-17 Laser", Text("WeaponShopItemName"));
        Program.Command("click WeaponShopBuy");
        Assert.Equal(500, PlayerController.I.ControlCurrency.Money);
        // Each category tab shows its ClickedSprite only while selected: tab 0 when the shop
        // opens, tab 3 after its click.
        SelectElementByClick[] tabs = GameObject.Find("WeaponShopUI").GetComponent<ContainerUI>().ButtonForegrounds;
        Assert.Same(tabs[0].ClickedSprite, tabs[0].SelfButton.image.sprite);
        Program.Command("click WeaponShopCategory3");
        Assert.Equal("M-2004", Text("WeaponShopItemName"));
        Assert.Same(tabs[3].ClickedSprite, tabs[3].SelfButton.image.sprite);
        Assert.NotSame(tabs[0].ClickedSprite, tabs[0].SelfButton.image.sprite);
        // 500 does not pay for M-2004, so Buy reports false.
        Assert.False(WeaponShop.Selected.Buy(CurrencyType.MONEY));

        // Quit comes before the second start so the purchases are saved; afterwards G-17 is owned
        // and the unbought laser model is not.
        Engine.Quit();
        City.Start(false);
        Assert.Equal(500, PlayerController.I.ControlCurrency.Money);
        Assert.True(PlayerController.I.ControlWeapon.CheckAvailable(WeaponsKinds.G_17));
        Assert.False(PlayerController.I.ControlWeapon.CheckAvailable(WeaponsKinds.G_17_Laser));
    }

    [Fact]
    public void ABoughtMaskIsWornAndKeptAfterARestart()
    {
        City.Start();
        // 3500 less the 3000 mask price leaves 500, below the next item's price, so that Buy
        // leaves money and ownership unchanged.
        PlayerController.I.ControlCurrency.Money = 3500;
        ClothesSubTypes bought = ClothesSubTypes.COSTUME;
        ShopCloth.BuyEvent += type => bought = type;
        Enter("ClothesShopDoor");
        Assert.Equal("Jason D", Text("ClothesShopItemName"));
        Assert.Equal("3000", Text("ClothesShopPrice"));

        Program.Command("click ClothesShopBuy");

        Assert.Equal(500, PlayerController.I.ControlCurrency.Money);
        Assert.Equal(ClothesSubTypes.MASKS, bought);
        Assert.True(PlayerController.I.ControlCloth.GetClothDressStatus(ClothKinds.JasonD));
        Assert.NotNull(GameObject.Find("Jason D(Clone)"));
        Program.Command("click ClothesShopNext");
        Program.Command("click ClothesShopBuy");
        Assert.Equal(500, PlayerController.I.ControlCurrency.Money);
        Assert.False(PlayerController.I.ControlCloth.GetClothStatus(ClothKinds.WildTiger));

        Engine.Quit();
        City.Start(false);
        Assert.Equal(500, PlayerController.I.ControlCurrency.Money);
        Assert.True(PlayerController.I.ControlCloth.GetClothDressStatus(ClothKinds.JasonD));
        Enter("ClothesShopDoor");
        // Dress on the worn mask takes it off, and the frame after lets its spawned model be
        // removed.
        Program.Command("click ClothesShopDress");
        Engine.Step();
        Assert.False(PlayerController.I.ControlCloth.GetClothDressStatus(ClothKinds.JasonD));
        Assert.Null(GameObject.Find("Jason D(Clone)"));
    }
}
