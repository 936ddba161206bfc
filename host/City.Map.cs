// The big map on the pause menu's map tab, the corner map, the icons on them and the districts.
using GameMaps;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// These objects must already exist and be active: "Canvas", the pause menu with "MapTabPanel",
    /// "MiniMapButton" and "Player". GameObject.Find returns only active objects, and AddComponent
    /// on a null result throws.
    /// </summary>
    static partial void CityMap()
    {
        GameObject canvas = GameObject.Find("Canvas");
        // The pause panel is reused when the ads setup has already added one and added here
        // otherwise, so either build order leaves a single UIPausePanel.
        UIPausePanel pausePanel = Object.FindObjectOfType<UIPausePanel>() ?? GameObject.Find("PauseMenu").AddComponent<UIPausePanel>();
        Child("PauseCloseButton", pausePanel.gameObject).AddComponent<Button>().onClick.AddListener(() => pausePanel.Active(false));

        var maps = new GameObject("Maps");
        var control = maps.AddComponent<MapsControl>();
        control.MapObjects = Child("MapObjects", maps).AddComponent<MapObjectController>();

        control.BigMap = Child("BigMap", maps).AddComponent<NewMapController>();
        control.BigMap.MapCamera = Child("MapCamera", maps).AddComponent<Camera>();
        control.BigMap.MapCamera.transform.position = new Vector3(0f, 400f, 0f);
        // Placed 400 up and rotated 90 degrees about X, the map camera looks straight down on the
        // city.
        control.BigMap.MapCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);
        control.BigMap.View = Child("MapView", GameObject.Find("MapTabPanel"));
        // Both markers sit at height 200, between the ground and the map camera.
        MapIcon("WeaponShop", new Vector3(180f, 200f, -240f), control.BigMap);
        MapIcon("ClothShop", new Vector3(-320f, 200f, 150f), control.BigMap);

        control.MiniMap = Child("MiniMap", canvas).AddComponent<NewMiniMapController>();
        // The mini map button and the pause close button drive the same panel: true opens it and
        // false closes it.
        GameObject.Find("MiniMapButton").AddComponent<Button>().onClick.AddListener(() => pausePanel.Active(true));

        var player = GameObject.Find("Player").AddComponent<MappedObject>();
        player.Sprite = new Sprite { name = "PlayerIcon" };
        player.isAlwaysVisible = true;

        var follower = new GameObject("Icon");
        follower.AddComponent<SpriteRenderer>();
        follower.AddComponent<IconFollower>();
        follower.transform.position = new Vector3(0f, 200f, 0f);
        // The icon follower is placed 200 up and registered as the "UI/Icon" template.
        Resources.Register("UI/Icon", follower);

        var zones = new GameObject("MapZones");
        // Three districts, Zone1 to Zone3, each with one renderer and two owner sprites.
        for (int i = 1; i <= 3; i++)
        {
            var zone = Child("Zone" + i, zones).AddComponent<MapZoneOwner>();
            zone.zoneRenderer = zone.gameObject.AddComponent<SpriteRenderer>();
            zone.zoneSprites = new[] { new Sprite { name = "ZonePlayer" }, new Sprite { name = "ZoneMartinez" } };
        }
    }

    // A place's marker on the maps' layer, and its icon in the big map's view: a tap there moves
    // the map camera over the marker.
    static void MapIcon(string place, Vector3 position, NewMapController bigMap)
    {
        // The marker is a sibling of the big map under "Maps", and the icon is a child of the map
        // view. The icon's button calls ClickToIcon once the camera and marker are set.
        var marker = Child(place + "Marker", bigMap.transform.parent.gameObject);
        marker.AddComponent<SpriteRenderer>();
        marker.transform.position = position;
        var icon = Child("MapIcon" + place, bigMap.View);
        icon.AddComponent<Image>();
        var view = icon.AddComponent<ViewCameraToIcon>();
        view.ViewCamera = bigMap.MapCamera.transform;
        view.Icon = marker.transform;
        icon.AddComponent<Button>().onClick.AddListener(view.ClickToIcon);
    }
}
