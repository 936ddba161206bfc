/*
 * Keeps per-category vehicle records read from text assets and creates vehicles from them. Init
 * has to run before the lookups: for each category folder it parses TrafficInfo into records
 * holding an ID and a traffic flag, parses the colors file into palettes keyed by ID, attaches the
 * palettes to the records and stores the array under the folder's index. The random, color and
 * traffic methods read those arrays, while the creation methods pass the category and ID on to the
 * car or motorcycle static data, which does the instancing. Get separately loads a few named
 * effect prefabs through a fixed table of names and paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehiclesMiscStaticData
{
    /// <summary>
    /// One vehicle's record: its ID, its palette and whether default traffic uses it. Colors stays
    /// null and CountColors 0 when the colors file has no entry for the ID.
    /// </summary>
    public class MiscInformationVehicle : IdentifierClass
    {
        public Color32[] Colors;
        public int CountColors;
        public bool UsedInDefaultTraffic;

        public GameObject GetPrefabCar()
        {
            // Looks up the Game prefab at index ID - 1 in the car data, whatever category the
            // record came from.
            return StaticDataObjects.Cars.GetPrefab(ID - 1, (int)PrefabTypeVehicle.Game);
        }
    }

    #region Vehicle Data

    public static readonly int CategoryVehicleCount = System.Enum.GetValues(typeof(CategoryVehicle)).Length;

    /// <summary>
    /// Keyed by the index of the category folder in MiscVehiclePath; a folder without a TrafficInfo
    /// asset gets no key.
    /// </summary>
    private static readonly Dictionary<int, MiscInformationVehicle[]> vehiclesMisc;

    public const string PrefabVehiclesRoot = "Vehicles";
    public const string PrefabCarName = "Car";
    public const string PrefabCarRoot = "Cars";
    public const string PrefabMotoRoot = "Bikes";

    private const string ColorPath = "Colors/colors";
    public const string InfoCarsPath = "Cars/car_info";
    public const string TrafficInfo = "TrafficInfo";

    private static readonly string[] MiscVehiclePath;

    static VehiclesMiscStaticData()
    {
        MiscVehiclePath = new string[2] { PrefabCarRoot, PrefabMotoRoot};

        CountCategoryVehicle = System.Enum.GetValues(typeof(CategoryVehicle)).Length;
        // The array is sized from the CategoryVehicle enum, and Init fills slots 0 and 1, so the
        // enum needs at least two values.
        MiscVehiclePath = new string[CountCategoryVehicle];

        vehiclesMisc = new Dictionary<int, MiscInformationVehicle[]>(CountCategoryVehicle);
    }

    public static readonly int CountCars;
    #endregion

    public static VehicleInfo CreateRandomVehicle(int category, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion))
    {
        // The indexer throws KeyNotFoundException for a category that Init did not fill, and the
        // category needs at least one record; Random.Range with ints excludes its upper bound, so
        // every record can be picked.
        MiscInformationVehicle[] arr = vehiclesMisc[category];
        MiscInformationVehicle misc = arr[UnityEngine.Random.Range(0, arr.Length)];

        return CreateVehicle(category, misc.ID, pos, rot);
    }

    public static VehicleInfo CreateRandomVehicle(Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion))
    {
        int cat;
        // Any category value can be drawn, including one whose folder had no TrafficInfo.
        cat = UnityEngine.Random.Range(0, CategoryVehicleCount);
        MiscInformationVehicle[] arr = vehiclesMisc[cat];
        MiscInformationVehicle misc = arr[UnityEngine.Random.Range(0, arr.Length)];

        return CreateVehicle(cat, misc.ID, pos, rot);
    }

    public static VehicleInfo CreateVehicle(int category, int type, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion))
    {
        // Only CAR and MOTORCYCLE create anything; any other value returns null, as does a failure
        // inside the creators.
        switch ((CategoryVehicle)category)
        {
            case CategoryVehicle.CAR:
                return StaticDataObjects.Cars.CreateGameVehicleByIDAtPosition(type, pos, rot);
            case CategoryVehicle.MOTORCYCLE:
                return StaticDataObjects.Moto.CreateGameVehicleByIDAtPosition(type, pos, rot);
            default:
                return null;
        }
    }

    public static VehicleInfo CreateVehicleWithColor(int category, int type, Vector3 pos = default(Vector3), Quaternion rot = default(Quaternion), Color color = default(Color))
    {
        switch ((CategoryVehicle)category)
        {
            case CategoryVehicle.CAR:
                return StaticDataObjects.Cars.CreateGameVehicleByIDAtPositionWithColor(type, pos, rot, color);
            case CategoryVehicle.MOTORCYCLE:
                return StaticDataObjects.Moto.CreateGameVehicleByIDAtPositionWithColor(type, pos, rot, color);
            default:
                return null;
        }
    }

    public static GameObject[] GetPrefabsUsedInTraffic()
    {
        int count = 0;

        // The first pass sizes the list to the total number of records, and the second adds only
        // the records flagged for traffic.
        foreach (MiscInformationVehicle[] values in vehiclesMisc.Values)
            count += values.Length;

        List<GameObject> objs = new List<GameObject>(count);

        // The category passed on is the position of each array in the dictionary's enumeration,
        // counting from 0.
        int cat = 0;
        foreach (MiscInformationVehicle[] values in vehiclesMisc.Values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].UsedInDefaultTraffic)
                    objs.Add(GetPrefabCarID(cat, values[i].ID));
            }
            cat++;
        }
        return objs.ToArray();
    }

    public static MiscInformationVehicle GetOneMiscInfo(int category, int id)
    {
        // Null is returned both when the category has no records and when no record has the ID; if
        // IDs repeat, the first match wins.
        MiscInformationVehicle[] mviArray = GetMiscInfo(category);
        if (mviArray == null)
        {
            return null;
        }

        for (int i = 0; i < mviArray.Length; i++)
        {
            if (mviArray[i].ID == id)
            {
                return mviArray[i];
            }
        }

        return null;
    }

    // Может вернуть null
    public static MiscInformationVehicle[] GetMiscInfo(int category)
    {
        MiscInformationVehicle[] value = null;
        // TryGetValue leaves value null for an absent key.
        vehiclesMisc.TryGetValue(category, out value);
        return value;
    }

    public static int CountVehicleCategoryObject(int category)
    {
        MiscInformationVehicle[] value = null;
        vehiclesMisc.TryGetValue(category, out value);
        // An absent category counts as zero vehicles.
        return value == null ? 0 : value.Length;
    }

    // Должно вызываться один раз
    public static void Init()
    {
        // The flag makes repeated calls do nothing, so no key is added twice; Dictionary.Add would
        // throw on a second add for the same key.
        if (isInit == true)
            return;

        isInit = true;

        MiscVehiclePath[0] = PrefabCarRoot;
        MiscVehiclePath[1] = PrefabMotoRoot;

        for (int i = 0; i < MiscVehiclePath.Length; i++)
        {
            // For slot 0 the assets are Vehicles/Cars/TrafficInfo and Vehicles/Cars/Colors/colors.
            string path = "Vehicles/" + MiscVehiclePath[i] + "/";
            TextAsset trafficAsset = Resources.Load<TextAsset>(path + TrafficInfo);
            if (trafficAsset == null)
            {
                continue;
            }

            string data = trafficAsset.text;
            string[] split = data.Split(new char[] { ';' });
            if (split == null || split.Length == 0)
            {
                Debug.LogError(typeof(VehiclesMiscStaticData) + " error: Bad Parse " + path + "TrafficInfo.txt(;)");
                continue;
            }

            List<MiscInformationVehicle> mviList = new List<MiscInformationVehicle>(split.Length);
            for (int j = 0; j < split.Length; j++)
            {
                // Each entry is ID,flag, where a flag of 1 marks traffic use; for example 7,1
                // yields a record with ID 7 that traffic uses. Every entry needs both fields, and
                // a field that is not a number throws from Convert.
                string[] splitMiscInformation = split[j].Split(new char[] { ',' });
                if (splitMiscInformation.Length == 0)
                {
                    continue;
                }

                MiscInformationVehicle mvi = new MiscInformationVehicle();
                mvi.ID = System.Convert.ToInt32(splitMiscInformation[0]);
                mvi.UsedInDefaultTraffic = System.Convert.ToInt32(splitMiscInformation[1]) == 1;
                mviList.Add(mvi);
            }

            // Once TrafficInfo exists the colors file is required, because its text is read
            // without a null check.
            data = Resources.Load<TextAsset>(path + ColorPath).text;
            split = data.Split(new char[] { ';' });
            Dictionary<int, Color32[]> mapColors = new Dictionary<int, Color32[]>();
            for (int j = 0; j < split.Length; j++)
            {
                // An entry has the form ids=colors; for example 3,5=255 0 0,0 0 255 gives IDs 3
                // and 5 the same two colors, red and blue, each with alpha 255. Each channel must
                // fit in a byte, and an ID that appears twice throws from Dictionary.Add.
                string[] splitIDAndArrayColors = split[j].Split(new char[] { '=' });

                string[] ids = splitIDAndArrayColors[0].Split(new char[] { ',' });
                string[] splitArr = splitIDAndArrayColors[1].Split(new char[] { ',' });

                Color32[] arrayColor32 = new Color32[splitArr.Length];
                for (int k = 0; k < splitArr.Length; k++)
                {
                    string[] splitRGB = splitArr[k].Split(new char[] { ' ' });

                    arrayColor32[k] = new Color32(System.Convert.ToByte(splitRGB[0]), System.Convert.ToByte(splitRGB[1]), System.Convert.ToByte(splitRGB[2]), 255);
                }

                for (int k = 0; k < ids.Length; k++)
                {
                    mapColors.Add(System.Convert.ToInt32(ids[k]), arrayColor32);
                }
            }

            for (int j = mviList.Count - 1; j >= 0; j--)
            {
                Color32[] arrayColor;
                MiscInformationVehicle mvi = mviList[j];
                // Only records whose ID has a palette get colors; the rest keep none.
                if (mapColors.TryGetValue(mvi.ID, out arrayColor))
                {
                    mvi.Colors = arrayColor;
                    mvi.CountColors = arrayColor == null ? 0 : arrayColor.Length;
                }
            }

            // The records are stored in file order under the folder's index.
            vehiclesMisc.Add(i, mviList.ToArray());
        }
    }

    public static bool IsColorByID(int category, int ID)
    {
        // True when the vehicle has at least one color.
        return CheckColorVehicleByID(category, ID) > 0;
    }

    public static bool GetRandomColorVehicleByID(int category, int ID, out Color color)
    {
        MiscInformationVehicle[] arrInfo = vehiclesMisc[category];
        for (int i = 0; i < arrInfo.Length; i++)
        {
            if (arrInfo[i].ID == ID)
            {
                // A vehicle without colors, or an ID that is not found, yields white and false.
                int count = arrInfo[i].CountColors;
                if (count == 0)
                    break;

                color = arrInfo[i].Colors[UnityEngine.Random.Range(0, count)];
                return true;
            }
        }

        color = Color.white;
        return false;
    }

    public static bool GetColorVehicleByID(int category, int ID, int col, out Color color)
    {
        MiscInformationVehicle[] arrInfo = vehiclesMisc[category];
        for (int i = 0; i < arrInfo.Length; i++)
        {
            if (arrInfo[i].ID == ID)
            {
                int count = arrInfo[i].CountColors;
                if (count == 0)
                    break;

                // col indexes the palette directly, so it must lie between 0 and CountColors - 1.
                color = arrInfo[i].Colors[col];
                return true;
            }
        }

        color = Color.white;
        return false;
    }

    public static int CheckColorVehicleByID(int category, int ID)
    {
        // Like the other color lookups, this uses the indexer, so the category must be present,
        // unlike in GetMiscInfo.
        MiscInformationVehicle[] arrInfo = vehiclesMisc[category];
        for (int i = 0; i < arrInfo.Length; i++)
        {
            if (arrInfo[i].ID == ID)
            {
                return arrInfo[i].CountColors;
            }
        }
        return 0;
    }

    private static bool isInit = false;

    /// <summary>
    /// Instantiates the requested prefab type without a position or any setup; any other category,
    /// or a missing prefab, returns null.
    /// </summary>
    public static GameObject CreateInstanceCarByID(int category, int id, PrefabTypeVehicle prefab)
    {
        GameObject go = null;
        switch ((CategoryVehicle)category)
        {
            case CategoryVehicle.CAR:
                
                GameObject carPrefab = StaticDataObjects.Cars.GetPrefab(id, (int)prefab);
                if (carPrefab != null)
                {
                    go = Object.Instantiate(carPrefab);
                }
                break;
            case CategoryVehicle.MOTORCYCLE:
                GameObject motoPrefab = StaticDataObjects.Moto.GetPrefab(id, (int)prefab);
                if (motoPrefab != null)
                {
                    go = Object.Instantiate(motoPrefab);
                }
                break;
        }

        return go;
    }

    public static GameObject GetPrefabCarID(int category, int id)
    {
        GameObject go = null;
        switch ((CategoryVehicle)category)
        {
            case CategoryVehicle.CAR:
                go = StaticDataObjects.Cars.GetPrefab(id , (int)PrefabTypeVehicle.Game);
                break;
            case CategoryVehicle.MOTORCYCLE:
                go = StaticDataObjects.Moto.GetPrefab(id, (int)PrefabTypeVehicle.Game);
                break;
        }
        return go;
    }

    private const string VisualEffectsPath = "";

    /// <summary>
    /// Loads from Resources on every call, using the path GetPath picks for the name.
    /// </summary>
    public static GameObject Get(string indexer)
    {
        return Resources.Load(GetPath(indexer)) as GameObject;
    }

    private static string GetPath(string name)
    {
        string ret;

        // Names are matched exactly, case included, so the slip effect must be requested as
        // wheelSlipAsphalt.
        switch (name)
        {
            case "wheelSlipAsphalt":
                ret = "Vehicles/Cars/VisualEffects/" + "WheelSlipAsphalt";
                break;

            case "CarEngineFire":
                ret = "Vehicles/Cars/VisualEffects/" + "CarEngineFire";
                break;
            case "CarEngineSmoke":
                ret = "Vehicles/Cars/VisualEffects/" + "CarEngineSmoke";
                break;

            case "Explosion":
                ret = "Game/VisualEffects/" + "Explosion";
                break;

            case "Sparks":
                ret = "Game/VisualEffects/" + "Sparks";
                break;

            default:
                // An unknown name is reported through EditorDebugError.
                ret = string.Empty; EditorDebugError.AnyError(typeof(PrefabsData), "GetPath's name not exist. If Cars, check \"public const int CountCars\"", true);
                break;
        }

        return ret;
    }

    #region Test CPort

    public static readonly int CountCategoryVehicle;
    #endregion
}
