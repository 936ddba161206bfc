/*
 * Starts each later story mission through StoryChainTests.StartAt and moves the player between
 * named mission points. Progress is read from the mission tooltip text. Each test ends by checking
 * that the mission object and its helpers are removed, and that the player's state, the police
 * limits or the position are restored.
 */
using PrilaVan;
using UnityEngine;
using Weapons;
using Xunit;

// The story missions after the storage, each started as the chain starts it.
public class MoreStoryMissionsTests
{
    /// <summary>
    /// Teleports the player onto the named object and runs one second so that its trigger can fire
    /// and the mission can advance.
    /// </summary>
    static void Walk(string to)
    {
        Player.Info.TF.position = GameObject.Find(to).transform.position;
        Engine.Run(1f);
    }

    [Fact]
    public void ARifleIsBoughtOnTheWayFromZedToTommy()
    {
        StoryChainTests.StartAt("SubMissionMission2_1");
        Assert.Equal("Obtain vehicle and go to Z", MissionTooltip.Instance.GetMessage());
        Walk("ReachZed");
        Assert.Equal("Go to weapon shop", MissionTooltip.Instance.GetMessage());

        // The first visit tops the money up to buy with.
        StoryMissionsTests.Buy(3, () =>
        {
            Assert.Equal("3000", GameObject.Find("WeaponShopMoney").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(GameObject.Find("WeaponShopBuy").GetComponent<UnityEngine.UI.Button>().interactable);
        });
        Assert.Equal("Go to Tommy", MissionTooltip.Instance.GetMessage());
        Walk("Tommy");

        Assert.Null(GameObject.Find("Mission2_1"));
        Assert.Null(GameObject.Find("Zed"));
    }

    [Fact]
    public void ZedIsFetchedAndTakenToTheTruck()
    {
        StoryChainTests.StartAt("SubMissionGetTruckMission");
        Assert.Equal("Go to Zed!", MissionTooltip.Instance.GetMessage());
        // Zed cannot be killed while he is being fetched.
        Assert.True(GameObject.Find("Zed").GetComponent<Healther>().Immortal);
        Walk("PickUpZed");
        Assert.Equal("Get to the truck", MissionTooltip.Instance.GetMessage());

        Walk("TruckPlace");

        Assert.Null(GameObject.Find("GetTruckMission"));
        Assert.Null(GameObject.Find("Zed"));
    }

    // The player takes the sniper rifle and looks through the scope at Zed, who then goes to the
    // boxes and gets away.
    [Fact]
    public void ZedIsCoveredWithTheSniperRifleUntilHeGetsAway()
    {
        StoryChainTests.StartAt("SubMissionDefendZedMission");
        Assert.Equal("Get a sniper rifle and aim at Zed.", MissionTooltip.Instance.GetMessage());
        // The mission starts with the wanted level capped at zero and lifts the cap to five when
        // it ends.
        Assert.Equal(0, ControllerMiscPolice.I.MaxStar);
        PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.SV_106, 20);
        Program.Command("click ChooseWeaponSNIPER");
        Engine.Step();
        Program.Command("click AimButton");
        // The scope camera is pointed one unit above Zed's origin.
        SniperRifleControl.I.FirstCamera.transform.LookAt(GameObject.Find("Zed").transform.position + Vector3.up);
        Engine.Run(1f);
        Assert.Equal("Kill enemy guards near the boxes", MissionTooltip.Instance.GetMessage());
        Assert.NotNull(Object.FindObjectOfType<NPCHPBar>());

        // Twenty more seconds let the fight at the boxes finish and Zed get away.
        Engine.Run(20f);

        Assert.Null(GameObject.Find("DefendZedMission"));
        Assert.Equal(5, ControllerMiscPolice.I.MaxStar);
    }

    [Fact]
    public void ZedsDeathUnderCoverFailsTheMissionAndTakesThePlayerBack()
    {
        StoryChainTests.StartAt("SubMissionDefendZedMission");
        GameObject.Find("Zed").GetComponent<CharacterInfo>().LifeControl.SetDamage(500, true, null);
        Engine.Run(5f);

        Assert.Null(GameObject.Find("DefendZedMission"));
        // A failed cover moves the player back to (0, 0, -65) and opens the dialog panel.
        Assert.Equal(new Vector3(0f, 0f, -65f), Player.CurrentObjectPlayerControl.position);
        Assert.NotNull(GameObject.Find("DialogPanel"));
        // The far view that the mission opened for the scope is closed again.
        Assert.Equal(1, typeof(OptimizeOnDistance.DisableRenderOnDistance).GetField("m_Distance", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(OptimizeOnDistance.DisableRenderOnDistance.I));
    }

    // The electronics shop: a shotgun first, then Zed leads the player in to smash the electronics.
    [Fact]
    public void TheElectronicsShopIsSmashedWithTheShotgunAndLeftThroughItsExit()
    {
        StoryChainTests.StartAt("SubMissionElectroMission");
        Assert.Equal("Go to weapon shop", MissionTooltip.Instance.GetMessage());
        StoryMissionsTests.Buy(2);
        Assert.Equal("Go to Z", MissionTooltip.Instance.GetMessage());

        Walk("ElectroZed");
        // Reaching Zed places the player at (-60, 0, -100) and makes the player invulnerable for
        // the scene.
        Assert.Equal(new Vector3(-60f, 0f, -100f), Player.Info.TF.position);
        Assert.True(Player.Info.LifeControl.isInvulnerable);
        Program.Command("click StoryDialogNext");
        Engine.Step();
        Assert.Equal("Shoot at objects!", MissionTooltip.Instance.GetMessage());

        foreach (string tech in new[] { "Tech0", "Tech1" })
        {
            // Each electronics object carries a CarLife, so 1000 damage destroys it. The second
            // that follows each one lets the mission register it.
            GameObject.Find(tech).GetComponent<CarLife>().SetDamage(1000f);
            Engine.Run(1f);
        }
        Assert.Equal("Get out shop!", MissionTooltip.Instance.GetMessage());
        // The moving hint that follows the shooting one holds the game until tapped.
        Engine.Run(3f);
        Program.Command("click SplashBackground");
        Engine.Run(1f);
        Walk("ExitZone");

        Assert.Null(GameObject.Find("ElectroMission"));
        // Leaving through the exit zone puts the player at (-60, 0, -45) and ends the
        // invulnerability.
        Assert.Equal(new Vector3(-60f, 0f, -45f), Player.Info.TF.position);
        Assert.False(Player.Info.LifeControl.isInvulnerable);
    }
}
