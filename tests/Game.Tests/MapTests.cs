/*
 * Drives the city's map UI through scripted clicks and frame steps. The minimap button opens a
 * paused big map centred on the player, and tapping a map icon moves the map camera over it.
 * Districts cross-fade their owner sprite even while the game is paused, and the minimap camera
 * follows the player's position and the view's yaw.
 */
using GameMaps;
using UnityEngine;
using Xunit;

public class MapTests
{
    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    [Fact]
    public void TheMinimapButtonOpensTheBigMapUntilThePauseIsClosed()
    {
        City.Start();
        var bigMap = Find("BigMap").GetComponent<NewMapController>();
        Player.Info.TF.position = new Vector3(40f, 0f, -25f);
        Assert.Null(Find("MapView"));

        Program.Command("click MiniMapButton");
        Engine.Step();

        Assert.True(Find("MapView").activeInHierarchy);
        Assert.True(GameController.Paused);
        // With the player at (40, 0, -25), the map camera keeps x and z and sits at height 400,
        // while the player icon sits at 200.
        Assert.Equal(new Vector3(40f, 400f, -25f), bigMap.MapCamera.transform.position);
        Transform icon = Find("Player icon").transform;
        Assert.Equal(new Vector3(40f, 200f, -25f), icon.position);

        // Closing the pause must also unpause the game and bring back the minimap and the player
        // icon, not only hide the map view.
        Program.Command("click PauseCloseButton");
        Engine.Step();

        Assert.Null(Find("MapView"));
        Assert.False(GameController.Paused);
        Assert.True(Find("MiniMap").activeInHierarchy);
        Assert.True(icon.gameObject.activeSelf);
    }

    [Fact]
    public void TappingAnIconMovesTheMapCameraOverIt()
    {
        City.Start();
        var bigMap = Find("BigMap").GetComponent<NewMapController>();
        Program.Command("click MiniMapButton");

        Program.Command("click MapIconWeaponShop");

        Assert.Equal(new Vector3(180f, 400f, -240f), bigMap.MapCamera.transform.position);
        // The tapped icon also zooms the camera to the controller's ZoomedSize.
        Assert.Equal(bigMap.ZoomedSize, bigMap.MapCamera.orthographicSize);
    }

    [Fact]
    public void ADistrictFadesOutItsOwnerThenInTheNewOneEvenInPause()
    {
        City.Start();
        var zone = Find("Zone1").GetComponent<MapZoneOwner>();
        var sprite = Find("Zone1").GetComponent<SpriteRenderer>();
        // Pausing first shows that the fade keeps advancing while the game is paused.
        GameController.Pause(true);

        zone.owner = MapZoneOwner.Owner.Player;
        Engine.Run(1.1f);
        Assert.Equal(MapZoneOwner.Owner.Player, zone.owner);
        Assert.Equal("ZonePlayer", sprite.sprite.name);
        Assert.Equal(1f, sprite.color.a);

        zone.owner = MapZoneOwner.Owner.Martinez;
        // Half a second into the fade-out, the owner still reads as the previous one and alpha is
        // near 0.5. The new sprite appears and reaches full alpha within the next 1.6 seconds.
        Engine.Run(0.5f);
        Assert.Equal(MapZoneOwner.Owner.Player, zone.owner);
        Assert.InRange(sprite.color.a, 0.4f, 0.6f);
        Engine.Run(1.6f);
        Assert.Equal("ZoneMartinez", sprite.sprite.name);
        Assert.Equal(1f, sprite.color.a);
    }

    [Fact]
    public void TheMinimapCameraStaysOverThePlayerWithTheViewsYaw()
    {
        City.Start();
        Transform camera = Find("MiniMapCamera").transform;
        float height = camera.position.y;

        Player.Info.TF.position = new Vector3(70f, 3f, 20f);
        CameraSwitcher.Instance.MainCamera.camTrans.eulerAngles = new Vector3(15f, 40f, 0f);
        Engine.Step();

        Assert.Equal(new Vector3(70f, height, 20f), camera.position);
        // Euler angles are compared with Vector3's ==, which allows a small tolerance, because
        // angles read back can differ slightly from the exact values.
        Assert.True(camera.eulerAngles == new Vector3(90f, 40f, 0f));
    }
}
