/*
 * Builds the static motorcycle table and spawns motorcycles into the scene. Init creates one Bikes
 * category with its maximum stats and items, and adds those items to the flat item list. It then
 * loads the prefabs for each item in three variants: model, game and wrecked. Both ViewStats and
 * the spawn methods look items up by ID in the data that Init fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class MotoStaticData : TemplateStaticData<MotoStatsInfo, MotoStatsData>
{
    /// <summary>
    /// The base is sized with one prefab slot per PrefabTypeVehicle value, to match the three
    /// InitPrefabs calls below.
    /// </summary>
    public MotoStaticData() : base(CountTypePrefabs)
    {
    }
    protected override void Init(out List<MotoStatsInfo> itemsList, out List<MotoStatsData> categoryList)
    {
        // The capacities come from the enum counts and are only an initial size; the lists grow if
        // more entries are added.
        itemsList = new List<MotoStatsInfo>(CountKinds);
        categoryList = new List<MotoStatsData>(CountCategory);

        MotoStatsInfo maxStatsBikes = new MotoStatsInfo(100.0f, 160.0f, 100.0f);
        MotoStatsData catBikes;
        // Each item's fourth argument is its ID, so IDs 0 to 5 are listed here out of order. Names
        // and stat labels are chosen by language through StaticData.RUL.
        catBikes = new MotoStatsData(1, maxStatsBikes,
            new MotoStatsInfo[] {
                new MotoStatsInfo(80,    130,    70,     5)  { Name = "Flash A" },
                new MotoStatsInfo(100,   160,    90,     2)  { Name = "Flash X Boosted" },
                new MotoStatsInfo(70,    110,    80,     0)  { Name = "Angry Andy" },
                new MotoStatsInfo(100,   130,    100,    1)  { Name = "Very Angry Andy" },
                new MotoStatsInfo(100,   140,    100,    3)  { Name = "Dust Invader" },
                new MotoStatsInfo(70,    110,    80,     4)  { Name = "Jumper" }
            })
        { Name = StaticData.RUL ? "Байки" : "Bikes", StatsName = new string[] { StaticData.RUL ? "Прочность" : "Durability", StaticData.RUL ? "Скорость" : "Speed", StaticData.RUL ? "Управляемость" : "Control" } };
        categoryList.Add(catBikes);
        // The item list must be filled before InitPrefabs runs, because prefabs are loaded from
        // that list.
        itemsList.AddRange(catBikes.Items);

        // Each call loads the prefabs of every item in itemsList, using the given path prefix for
        // that prefab type.
        InitPrefabs((int)PrefabTypeVehicle.Model, itemsList, "Vehicles/Bikes/Models/M_");
        InitPrefabs((int)PrefabTypeVehicle.Game, itemsList, "Vehicles/Bikes/Game/");
        InitPrefabs((int)PrefabTypeVehicle.Wrecked, itemsList, "Vehicles/Bikes/Wrecked/W_");

    }
    /// <summary>
    /// Looks up the item by ID, picks its category by the item's Type, and returns that category's
    /// normalised stats. For example, Flash A gives 80/100 = 0.8, 130/160 = 0.8125 and 70/100 =
    /// 0.7.
    /// </summary>
    public Stats[] ViewStats(int ID)
    {
        MotoStatsInfo info = GetInfo(ID);
        return GetData(info.Type).ViewStats(info);
    }
    public static readonly int CountKinds = System.Enum.GetValues(typeof(MotoKinds)).Length;
    public static readonly int CountCategory = System.Enum.GetValues(typeof(CategoryVehicle)).Length;
    public static readonly int CountTypePrefabs = System.Enum.GetValues(typeof(PrefabTypeVehicle)).Length;

    public MotoInfo CreateGameVehicleByIDAtPosition(int ID, Vector3 pos, Quaternion qua)
    {
        // Spawns the Game prefab, not the Model or Wrecked variant, at the given pose.
        GameObject vehicleGO = GameObject.Instantiate(GetPrefab(ID, (int)PrefabTypeVehicle.Game), pos, qua);
        if (vehicleGO == null) return null;
        MotoInfo vehicle = vehicleGO.GetComponent<MotoInfo>();
        // AI and navigation are turned off on the spawned vehicle, so it does not drive itself
        // until they are enabled again.
        vehicle.AI.enabled = vehicle.Navigation.enabled = false;
        return vehicle;
    }

    public MotoInfo CreateGameVehicleByIDAtPositionWithColor(int ID, Vector3 pos, Quaternion qua, Color color)
    {
        // The color is applied after spawning, through the vehicle's Details component.
        MotoInfo info = CreateGameVehicleByIDAtPosition(ID, pos, qua);
        info.Details.SetColor(color);
        return info;
    }
}
