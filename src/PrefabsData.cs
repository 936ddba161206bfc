/*
 * Maps a short prefab name to its Resources folder and loads it; only listed names resolve.
 */
using UnityEngine;

/// <summary>
/// Game prefabs loaded from Resources by short name.
/// </summary>
public static class PrefabsData
{
    public static GameObject Get(string name)
    {
        // Returns null when nothing loads at the path or the asset is not a GameObject.
        return Resources.Load(GetPath(name)) as GameObject;
    }

    private static string GetPath(string name)
    {
        // For example, "Cop" gives "NPC/Cop" and "PoliceCar" gives "Vehicles/Cars/PoliceCar".
        switch (name)
        {
            case "Icon":
            case "CheckPointArrow":
            case "TargetMarkerNew":
                return "UI/" + name;
            case "Townsperson":
            case "Cop":
                return "NPC/" + name;
            case "PoliceCar":
                return "Vehicles/Cars/" + name;
            default:
                // Unlisted names report an error and yield an empty path.
                EditorDebugError.AnyError(typeof(PrefabsData), "GetPath's name not exist: " + name, true);
                return string.Empty;
        }
    }
}
