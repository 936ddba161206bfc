/*
 * Plays the story missions, the chain of sub-missions run by the story controller.
 * StoryMissionsTests starts the normal story and follows its first steps through the tooltip text
 * and the sub-mission objects that spawn and vanish. StoryChainTests.StartAt replaces the scene's
 * story chain with one made of the named sub-mission prefabs, so a later mission runs without the
 * earlier ones; the tutorial tests use it too. StoryMissionFailTests kills the player during a
 * mission and checks both answers to the restart dialog.
 */
using System.Collections.Generic;
using System.Reflection;
using PrilaVan;
using UnityEngine;
using Xunit;

public class StoryMissionsTests
{
    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    // The player walks to the gun shop, goes in and buys the first sniper rifle.
    static void BuySniperRifle()
    {
        // 100000 money means the price never blocks the purchase; category 4 is the one the
        // mission asks for.
        PlayerController.I.ControlCurrency.Money = 100000;
        Buy(4);
    }

    // The player goes into the gun shop and buys the first weapon of a category; inShop looks at
    // the shop as it opens.
    internal static void Buy(int category, System.Action inShop = null)
    {
        GameObject door = Find("WeaponShopDoor");
        // The player is moved to the door and given a second before its trigger is fired.
        Player.Info.TF.position = door.transform.position;
        Engine.Run(1f);
        door.SendMessage("OnTriggerEnter", Player.Info.GO.GetComponent<Collider>());
        Engine.Step();
        Program.Command("click EnterHouseApply");
        Engine.Step();
        // inShop runs after the shop opens and before any category or buy click.
        inShop?.Invoke();
        Program.Command("click WeaponShopCategory" + category);
        Program.Command("click WeaponShopBuy");
        Program.Command("click WeaponShopBack");
        // After Back, one second lets the mission react to the purchase.
        Engine.Run(1f);
    }

    [Fact]
    public void TheFirstStoryMissionAsksForASniperRifleAndEndsWhenOneIsBought()
    {
        City.Start(story: true);
        Engine.Step();
        Assert.Equal("Buy Sniper Riffle!", MissionTooltip.Instance.GetMessage());
        Assert.NotNull(Find("GunShop"));

        BuySniperRifle();

        // Buying ends the rifle sub-mission and spawns the next one, the walk to the house.
        Assert.Null(Find("SubMissionGetRiffleMission(Clone)"));
        Assert.NotNull(Find("SubMissionGoToHouseMission(Clone)"));
    }

    [Fact]
    public void TheRoofStepsAdvanceOnThePlayersMovesThenTheNextMissionOpensWithACutScene()
    {
        City.Start(story: true);
        BuySniperRifle();
        Engine.Step();
        Assert.Equal("Get on the roof", MissionTooltip.Instance.GetMessage());

        GameObject portal = Find("RoofPortal");
        Player.Info.TF.position = portal.transform.position;
        Engine.Run(1f);
        portal.SendMessage("OnTriggerEnter", Player.Info.GO.GetComponent<Collider>());
        // 4.6 seconds covers the move to the roof. The player must then stand exactly at the roof
        // position, and the next sub-mission opens with the cut-scene camera on and the game panel
        // off for two more seconds.
        Engine.Run(4.6f);

        Assert.Equal(new Vector3(40f, 20f, 30f), Player.Info.TF.position);
        Assert.Null(Find("SubMissionGoToHouseMission(Clone)"));
        Assert.NotNull(Find("SubMissionMission1_3(Clone)"));
        Assert.True(CutSceneCamera.I.gameObject.activeSelf);
        Assert.False(UIGamePanel.I.gameObject.activeSelf);
        Engine.Run(2f);
        Assert.False(CutSceneCamera.I.gameObject.activeSelf);
        Assert.True(UIGamePanel.I.gameObject.activeSelf);
    }

    [Fact]
    public void ADialogShowsItsLinesUntilTappedInTheChosenLanguage()
    {
        City.Start();
        bool shown = false;
        // The callback sets shown only when the dialog closes.
        MissionsDialogs.PlayDialog(1, 1, () => shown = true, true);
        Engine.Step();
        Assert.True(DialogViewer.I.IsDialogShow);
        Assert.StartsWith("Zed: ", Find("StoryDialogText").GetComponent<UnityEngine.UI.Text>().text);

        // Ten seconds pass and the dialog is still up, so it moves on only when tapped.
        Engine.Run(10f);
        Assert.True(DialogViewer.I.IsDialogShow);
        Program.Command("click StoryDialogNext");
        Engine.Step();
        Assert.False(DialogViewer.I.IsDialogShow);
        Assert.True(shown);
    }
}

// The later missions of the chain, each started as the chain starts it.
public class StoryChainTests
{
    internal static void StartAt(params string[] subMissions)
    {
        City.Start(story: true);
        // The scene's own story mission is removed so it does not run beside the new chain.
        Object.Destroy(GameObject.Find("StoryMission"));
        var chain = new GameObject("StoryChainFrom" + subMissions[0]);
        // The object stays inactive while the private m_SubMissions list is set by reflection. A
        // component added to an inactive object gets no Awake or OnEnable until activation, so the
        // spawner starts with the chosen prefabs.
        chain.SetActive(false);
        var subs = new List<SubMission>();
        foreach (string subMission in subMissions)
        {
            // Each name is a prefab under Missions/Story whose SubMission becomes one link of the
            // chain, in the given order.
            subs.Add(Resources.Load<GameObject>("Missions/Story/" + subMission).GetComponent<SubMission>());
        }
        typeof(WholeMissionControllerSpawner).GetField("m_SubMissions", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(chain.AddComponent<WholeMissionControllerSpawner>(), subs);
        chain.SetActive(true);
        Engine.Run(1f);
    }

    static void Drive(Vector3 to)
    {
        // Whatever the player controls, on foot or in a vehicle, is moved, then one second lets
        // the trigger at the destination fire.
        Player.CurrentObjectPlayerControl.position = to;
        Engine.Run(1f);
    }

    [Fact]
    public void TommysCarIsDrivenIntoTheGarage()
    {
        StartAt("SubMissionMission2_3");
        Player.Info.TF.position = GameObject.Find("TommyCarSpawner").transform.position + new Vector3(1f, 0f, 0f);
        Engine.Run(1f);
        Program.Command("click VehicleButton");
        Engine.Run(3f);
        Assert.Equal("Go to garage", MissionTooltip.Instance.GetMessage());

        Drive(GameObject.Find("GarageGate").transform.position);

        Assert.Null(GameObject.Find("Mission2_3"));
        // Delivering the car adds it to the saved car types, which then hold exactly one.
        Assert.Single(StaticData.PD.CarTypes);
        Assert.NotNull(GameObject.Find("GarageInside"));
    }

    [Fact]
    public void TheEscapeFromThePoliceHoldsFourStarsUntilItsTimeIsUp()
    {
        // The driving hint, shown once a run, pauses the game until its seat button is tapped.
        typeof(Mission1_1).GetField("IsTutorShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        // The static flag lasts between tests in one run, so it is cleared to make the hint appear
        // here.
        StartAt("SubMissionMission1_1");
        // The escape sets four stars at once, and 2 seconds in the hint has paused the game.
        Assert.Equal(4, ControllerMiscPolice.I.Stars);
        Engine.Run(2f);
        Assert.True(GameController.Paused);
        Program.Command("click SplashCarSeatButton");
        Assert.False(GameController.Paused);
        Engine.Run(4f);
        Assert.Equal("Get away from the police", MissionTooltip.Instance.GetMessage());
        Assert.NotNull(GameObject.Find("Mission1_1"));

        // 17 more seconds run out the escape's time, after which both the mission and Zed are
        // gone.
        Engine.Run(17f);

        Assert.Null(GameObject.Find("Mission1_1"));
        Assert.Null(GameObject.Find("Zed"));
    }

    [Fact]
    public void TheTruckTakesZedToTheStorage()
    {
        StartAt("SubMissionGoToStorageKostyl");
        Assert.Equal("Get in the truck", MissionTooltip.Instance.GetMessage());
        // Zed cannot be killed while he rides along.
        Assert.True(GameObject.Find("Zed").GetComponent<Healther>().Immortal);
        Player.Info.TF.position = GameObject.Find("Truck").transform.position + new Vector3(1f, 0f, 0f);
        Engine.Run(1f);
        Program.Command("click VehicleButton");
        Engine.Run(3f);
        Assert.Equal("Go to the Martinas factory", MissionTooltip.Instance.GetMessage());

        Drive(GameObject.Find("Storage").transform.position);

        Assert.Null(GameObject.Find("GoToStorageKostyl"));
        // Once the last link is done, the tooltip is empty.
        Assert.Equal("", MissionTooltip.Instance.GetMessage());
    }
}

public class StoryMissionFailTests
{
    [Fact]
    public void AMissionFailedByDeathOffersTheRestartWhichRebuildsItAtItsRespawnPointWithoutStars()
    {
        City.Start(story: true);
        Engine.Step();
        // Pinned as the escape pins them.
        ControllerMiscPolice.I.MaxStar = 4;
        ControllerMiscPolice.I.MinStar = 4;
        ControllerMiscPolice.I.Stars = 4;
        // 150 damage kills the player; 3 seconds later the mission is gone and the restart dialog
        // is up.
        Player.Info.LifeControl.SetDamage(150, true, null);
        Engine.Run(3f);

        Assert.Equal("", MissionTooltip.Instance.GetMessage());
        Assert.Null(GameObject.Find("GetRiffleMission"));
        Assert.NotNull(GameObject.Find("DialogPanel"));
        Assert.True(WalkLifeController.I.IClickedRestart);

        Program.Command("click DialogAccept");
        Engine.Run(1f);
        Assert.Null(GameObject.Find("DialogPanel"));
        Assert.NotNull(GameObject.Find("GetRiffleMission"));
        Assert.True(Player.Info.LifeControl.isLived);
        // The restart rebuilds the mission, revives the player at the respawn point (10, 0, 10)
        // and sets the stars to 0.
        Assert.Equal(new Vector3(10f, 0f, 10f), Player.Info.TF.position);
        Assert.Equal("Buy Sniper Riffle!", MissionTooltip.Instance.GetMessage());
        Assert.Equal(0, ControllerMiscPolice.I.Stars);
    }

    [Fact]
    public void ARestartDeclinedEndsTheStoryMission()
    {
        City.Start(story: true);
        Engine.Step();
        Assert.True(MiniKostilMissionController.I.HaveMission);
        Player.Info.LifeControl.SetDamage(150, true, null);
        Engine.Run(3f);

        // Declining removes the story mission and clears the running-mission flag.
        Program.Command("click DialogCancel");
        Engine.Step();
        Assert.Null(GameObject.Find("StoryMission"));
        Assert.False(MiniKostilMissionController.I.HaveMission);
    }
}
