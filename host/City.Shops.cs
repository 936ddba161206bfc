// The city's buildings. The building controller with the weapon and clothes shops and their
// screens, the door zones, the panel that asks at a door, the garage, and the clothes' prefabs.
using System.Collections.Generic;
using House;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void CityShops()
    {
        // Uses the existing active Canvas, or makes a new one named "Canvas".
        GameObject canvas = GameObject.Find("Canvas") ?? new GameObject("Canvas");

        // The ask panel sits under EnterToHousePanel and holds its message text, apply button and
        // cancel button.
        var enter = Child("EnterToHousePanel", canvas).AddComponent<EnterToHousePanel>();
        GameObject ask = Child("EnterHousePanel", enter.gameObject);
        Set(enter, "Panel", ask);
        Set(enter, "Message", Child("EnterHouseMessage", ask).AddComponent<Text>());
        Set(enter, "ApplyButton", UIButton("EnterHouseApply", ask));
        Set(enter, "CancelButton", UIButton("EnterHouseCancel", ask));

        var buildings = new GameObject("Buildings");
        buildings.AddComponent<ControllerEnterToBuilding>();
        buildings.AddComponent<WeaponShopEnabler>();
        buildings.AddComponent<HideInteractiveObjects>();
        GameObject range = Child("ShootingRange", buildings);
        range.SetActive(false);
        // The shooting range starts hidden and is the only object in the interactive list.
        Set(buildings.AddComponent<ControllerInteractiveObjects>(), "InteractiveObjs", new[] { range });

        var weapons = Child("WeaponShop", buildings).AddComponent<ControllerShopWeapons>();
        var weaponCategories = new List<ShopWeaponCategory>();
        foreach (WeaponsSubTypes type in new[] { WeaponsSubTypes.PISTOL, WeaponsSubTypes.SUBMACHINE, WeaponsSubTypes.SHOTGUN, WeaponsSubTypes.RIFLE, WeaponsSubTypes.SNIPER })
        {
            // Five weapon categories, each with Available and Visible set to 1.
            weaponCategories.Add(new ShopWeaponCategory() { Category = type, Available = 1, Visible = 1 });
        }
        Set(weapons, "Categories", weaponCategories);
        // The categories and the screen come from the same list, so the screen has one category
        // button per category: 5 here and 2 for clothes.
        Set(weapons, "UI", ShopScreen("WeaponShop", canvas, weaponCategories.Count));

        var clothes = Child("ClothesShop", buildings).AddComponent<ControllerShopClothes>();
        var clothCategories = new List<ShopClothCategory>()
        {
            new ShopClothCategory() { Category = ClothesSubTypes.MASKS, Available = 1, Visible = 1 },
            new ShopClothCategory() { Category = ClothesSubTypes.COSTUME, Available = 1, Visible = 1 }
        };
        Set(clothes, "Categories", clothCategories);
        Set(clothes, "UI", ShopScreen("ClothesShop", canvas, clothCategories.Count));

        var garage = new GameObject("Garage").AddComponent<GarageController>();
        // The garage stands at (-60, 0, 40), and its entrance zone is 5 units short of it at (-60,
        // 0, 35).
        garage.transform.position = new Vector3(-60f, 0f, 40f);
        garage.carDoor = Child("GarageCarDoor", garage.gameObject).AddComponent<GarageDoor>();
        // The door's animator sits on the door object itself, and the garage's inside starts
        // hidden.
        Set(garage.carDoor, "Anim", garage.carDoor.gameObject.AddComponent<Animator>());
        GameObject inside = Child("GarageInside", garage.gameObject);
        inside.SetActive(false);
        Set(garage, "GarageObjects", inside);

        Door("WeaponShopDoor", ObjectType.WEAPON_SHOP, new Vector3(40f, 0f, 20f));
        Door("ClothesShopDoor", ObjectType.CLOTHES_SHOP, new Vector3(-30f, 0f, -25f));
        Door("GarageEntrance", ObjectType.GARAGE, new Vector3(-60f, 0f, 35f));

        foreach (ClothesSubTypes type in new[] { ClothesSubTypes.MASKS, ClothesSubTypes.COSTUME })
        {
            foreach (ClothInfo info in StaticDataObjects.Clothes.GetData((int)type).Items)
            {
                // Every mask and costume item gets an empty object registered by its name.
                // Head-slot items go under "Clothes/Game/Head/" and all others under
                // "Clothes/Game/Body/".
                string folder = info.SlotType == ClothesSlotType.HEAD ? "Clothes/Game/Head/" : "Clothes/Game/Body/";
                Resources.Register(folder + info.Name, new GameObject(info.Name));
            }
        }
    }

    static void Door(string name, ObjectType type, Vector3 position)
    {
        var door = new GameObject(name);
        door.transform.position = position;
        // A door is a trigger box at the given position with a MapInteractiveObject of the given
        // type.
        door.AddComponent<BoxCollider>().isTrigger = true;
        door.AddComponent<MapInteractiveObject>().Type = type;
    }

    /// <summary>
    /// Makes a named child with an Image and returns the Button added after it.
    /// </summary>
    static Button UIButton(string name, GameObject parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    // A shop's screen: money, the category tabs, the item with its price, buy, dress and back.
    static ContainerUI ShopScreen(string name, GameObject canvas, int categories)
    {
        // Names are built from the prefix: "WeaponShop" gives "WeaponShopUI", "WeaponShopMoney",
        // and "WeaponShopCategory0" and up.
        GameObject screen = Child(name + "UI", canvas);
        var ui = screen.AddComponent<ContainerUI>();
        ui.MoneyText = Child(name + "Money", screen).AddComponent<Text>();
        // The four category arrays share one index: button i has name text i, lock image i and
        // foreground i.
        ui.CategoriesButtons = new Button[categories];
        ui.CategoriesNameStrings = new Text[categories];
        ui.CategoriesLockImages = new Image[categories];
        ui.ButtonForegrounds = new SelectElementByClick[categories];
        for (int i = 0; i < categories; i++)
        {
            ui.CategoriesButtons[i] = UIButton(name + "Category" + i, screen);
            ui.CategoriesNameStrings[i] = Child(name + "CategoryName" + i, ui.CategoriesButtons[i].gameObject).AddComponent<Text>();
            ui.CategoriesLockImages[i] = Child(name + "CategoryLock" + i, ui.CategoriesButtons[i].gameObject).AddComponent<Image>();
            ui.ButtonForegrounds[i] = ui.CategoriesButtons[i].gameObject.AddComponent<SelectElementByClick>();
            // Every foreground loads its clicked sprite from "UI/CategorySelected".
            ui.ButtonForegrounds[i].ClickedSprite = Resources.Load<Sprite>("UI/CategorySelected");
        }
        ui.PrevItemButton = UIButton(name + "Prev", screen);
        ui.NextItemButton = UIButton(name + "Next", screen);
        ui.ItemsNumbersText = Child(name + "ItemNumber", screen).AddComponent<Text>();
        ui.ItemNameText = Child(name + "ItemName", screen).AddComponent<Text>();
        ui.LockItemImage = Child(name + "ItemLock", screen).AddComponent<Image>();
        ui.BuyButton = UIButton(name + "Buy", screen);
        ui.PriceItemText = Child(name + "Price", ui.BuyButton.gameObject).AddComponent<Text>();
        ui.DressClothesButton = UIButton(name + "Dress", screen);
        ui.ClothesButtonText = Child(name + "DressText", ui.DressClothesButton.gameObject).AddComponent<Text>();
        // The back button is stored as its GameObject rather than the Button, and the whole screen
        // starts hidden.
        ui.BackButton = UIButton(name + "Back", screen).gameObject;
        screen.SetActive(false);
        return ui;
    }
}
