/*
 * Holds the static car catalogue: Init builds one car category with its stat table, registers each
 * of its cars as an item and loads three prefab sets for them from Resources folders. The creation
 * methods look up a car's Game prefab by ID, instantiate it, check that it carries a CarInfo and
 * return it with AI and navigation switched off. The color variant runs the same path and then
 * tints the car.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarStaticData : TemplateStaticData<CarStatsInfo, CarStatsData>
{
    /// <summary>
    /// Each count is the number of values in its enum; CountTypePrefabs is passed to the base class
    /// so that it reserves one prefab slot per prefab type.
    /// </summary>
    public static readonly int CountKinds = System.Enum.GetValues(typeof(CarsKinds)).Length;
    public static readonly int CountCategory = System.Enum.GetValues(typeof(CategoryVehicle)).Length;
    public static readonly int CountTypePrefabs = System.Enum.GetValues(typeof(PrefabTypeVehicle)).Length;

    public CarStaticData() : base(CountTypePrefabs)
    {
    }

    protected override void Init(out List<CarStatsInfo> itemsList, out List<CarStatsData> categoryList)
    {
        itemsList = new List<CarStatsInfo>(CountKinds);
        categoryList = new List<CarStatsData>(CountCategory);

        CarStatsInfo maxStatsCars = new CarStatsInfo(100f, 160f, 100f, int.MinValue);
        CarStatsData catCars;

        // StaticData.RUL picks the language of these three labels, one for each stat the category
        // shows.
        string[] statsNames = new string[] { StaticData.RUL ? "Прочность" : "Durability", StaticData.RUL ? "Скорость" : "Speed", StaticData.RUL ? "Управляемость" : "Control" };

        catCars = new CarStatsData(0, maxStatsCars,
            new CarStatsInfo[]
            {
                new CarStatsInfo(70f, 80f, 80f, 0) { Name = "Alfa Town" },
                new CarStatsInfo(70f, 80f, 60f, 1) { Name = "Green Sun" },
                new CarStatsInfo(70f, 70f, 80f, 3) { Name = "Family Part" },
                new CarStatsInfo(90f, 120f, 70f, 4) { Name = "Big Jim" },
                new CarStatsInfo(70f, 120f, 80f, 6) { Name = "Solo" },
                new CarStatsInfo(100f, 100f, 60f, 8) { Name = "Motor X" },
                new CarStatsInfo(90f, 90f, 70f, 12) { Name = "Storm Rider" },
                new CarStatsInfo(70f, 90f, 70f, 13) { Name = "Blues" },
                new CarStatsInfo(70f, 120f, 100f, 18) { Name = "GrandTur" },

                new CarStatsInfo(70f, 120f, 70f, 2) { Name = "Melon S" },
                new CarStatsInfo(70f, 120f, 80f, 5) { Name = "Alfa Town Sport" },
                new CarStatsInfo(70f, 160f, 70f, 7) { Name = "Dominator" },
                new CarStatsInfo(70f, 140f, 80f, 10) { Name = "Discharge" },
                new CarStatsInfo(70f, 160f, 100f, 20) { Name = "GrandTur Sport" },

                new CarStatsInfo(90f, 120f, 80f, 11) { Name = "AmbulanceCar" },
                new CarStatsInfo(80f, 100f, 80f, 17) { Name = "Police X" },
                new CarStatsInfo(100f, 70f, 80f, 14) { Name = "Bank Car" },
                new CarStatsInfo(90f, 60f, 80f, 15) { Name = "Little Cargo" },
                new CarStatsInfo(1000f, 50f, 50f, 19) { Name = "Tank" }
            })
        { Name = StaticData.RUL ? "Тачки" : "Cars", StatsName = statsNames };

        // Only one category is built here, so every car in the item list belongs to it.
        categoryList.Add(catCars);
        itemsList.AddRange(catCars.Items);

        // Each prefab type loads from its own folder with its own name prefix (M_ for models, none
        // for game cars, W_ for wrecked), all over the same item list.
        InitPrefabs((int)PrefabTypeVehicle.Model, itemsList, "Vehicles/Cars/Models/M_", false, true);
        InitPrefabs((int)PrefabTypeVehicle.Game, itemsList, "Vehicles/Cars/Game/", false, true);
        InitPrefabs((int)PrefabTypeVehicle.Wrecked, itemsList, "Vehicles/Cars/Wrecked/W_", false, true);
    }

    public Stats[] ViewStats(int ID)
    {
        // The car's record is resolved first, and its Type then selects the category that builds
        // the displayed stats, so the car must belong to a registered category.
        CarStatsInfo info = GetInfo(ID);
        return GetData(info.Type).ViewStats(info);
    }

    public CarInfo CreateGameVehicleByIDAtPosition(int ID, Vector3 pos, Quaternion qua)
    {
        GameObject obj = GetPrefab(ID, (int)PrefabTypeVehicle.Game);

        // A missing prefab is reported to analytics with the ID shown as its CarsKinds name, and
        // null is returned.
        if (obj == null)
        {
            UserAnalytics.PushMessageSent("ERROR:{ CarStaticData.CreateGameVehicleByIDAtPosition error: " + ((CarsKinds)ID).ToString() + " not exist }");
            return null;
        }

        GameObject clone = Object.Instantiate(obj, pos, qua);
        if (clone == null)
        {
            return null;
        }

        CarInfo info = clone.GetComponent<CarInfo>();
        // A clone without CarInfo is destroyed before null is returned, so no stray object stays
        // in the scene.
        if (info == null)
        {
            UserAnalytics.PushMessageSent("ERROR:{ CarStaticData.CreateGameVehicleByIDAtPosition error: on " + ((CarsKinds)ID).ToString() + " missing " + typeof(CarInfo) + " }");
            Object.Destroy(clone);
            return null;
        }

        // AI and navigation start disabled, and callers must enable them if the car should drive
        // itself.
        info.AI.enabled = info.Navigation.enabled = false;
        return info;
    }

    public CarInfo CreateGameVehicleByIDAtPositionWithColor(int ID, Vector3 pos, Quaternion qua, Color color)
    {
        // The tint is applied only when creation succeeded; a null result is passed through
        // unchanged.
        CarInfo info = CreateGameVehicleByIDAtPosition(ID, pos, qua);
        if (info != null)
            info.Details.SetColor(color);
        return info;
    }
}
