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
        GameObject door = Find("WeaponShopDoor");
        Player.Info.TF.position = door.transform.position;
        Engine.Run(1f);
        door.SendMessage("OnTriggerEnter", Player.Info.GO.GetComponent<Collider>());
        Engine.Step();
        Program.Command("click EnterHouseApply");
        Engine.Step();
        PlayerController.I.ControlCurrency.Money = 100000;
        Program.Command("click WeaponShopCategory4");
        Program.Command("click WeaponShopBuy");
        Program.Command("click WeaponShopBack");
        Engine.Run(1f);
    }

    [Fact]
    public void TheFirstStoryMissionAsksForASniperRifleAndEndsWhenOneIsBought()
    {
        City.Start();
        Engine.Step();
        Assert.Equal("Buy Sniper Riffle!", MissionTooltip.Instance.GetMessage());
        Assert.NotNull(Find("GunShop"));

        BuySniperRifle();

        Assert.Null(Find("SubMissionGetRiffleMission(Clone)"));
        Assert.NotNull(Find("SubMissionGoToHouseMission(Clone)"));
    }

    [Fact]
    public void TheRoofStepsAdvanceOnThePlayersMovesThenTheNextMissionOpensWithACutScene()
    {
        City.Start();
        BuySniperRifle();
        Engine.Step();
        Assert.Equal("Get on the roof", MissionTooltip.Instance.GetMessage());

        GameObject portal = Find("RoofPortal");
        Player.Info.TF.position = portal.transform.position;
        Engine.Run(1f);
        portal.SendMessage("OnTriggerEnter", Player.Info.GO.GetComponent<Collider>());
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
        MissionsDialogs.PlayDialog(1, 1, () => shown = true, true);
        Engine.Step();
        Assert.True(DialogViewer.I.IsDialogShow);
        Assert.StartsWith("Zed: ", Find("StoryDialogText").GetComponent<UnityEngine.UI.Text>().text);

        Engine.Run(10f);
        Assert.True(DialogViewer.I.IsDialogShow);
        Program.Command("click StoryDialogNext");
        Engine.Step();
        Assert.False(DialogViewer.I.IsDialogShow);
        Assert.True(shown);
    }
}

public class StoryMissionFailTests
{
    [Fact]
    public void AMissionFailedByDeathOffersTheRestart()
    {
        City.Start();
        Engine.Step();
        Player.Info.LifeControl.SetDamage(150, true, null);
        Engine.Run(3f);

        Assert.Equal("", MissionTooltip.Instance.GetMessage());
        Assert.Null(GameObject.Find("SubMissionGetRiffleMission(Clone)/GetRiffleMission"));
        Assert.NotNull(GameObject.Find("DialogPanel"));
        Assert.True(WalkLifeController.I.IClickedRestart);
    }
}
