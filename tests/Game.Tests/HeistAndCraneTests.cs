/*
 * Walks through story missions from chosen starting points: the van heist, the crane containers
 * and several cut scenes. Walk moves the player by setting its position and then runs a second.
 * Tap presses a UI button and runs a second. Talk taps through the open dialogue. Each test checks
 * the tooltip text, positions, police stars, targets and completed-mission entries at each stage.
 */
using PrilaVan;
using UnityEngine;
using Xunit;

public class HeistAndCraneTests
{
    static void Walk(string to)
    {
        // Placing the player directly and then running one second gives triggers at the
        // destination time to react.
        Player.CurrentObjectPlayerControl.position = GameObject.Find(to).transform.position;
        Engine.Run(1f);
    }

    static GameObject Crane(int i)
    {
        return GameObject.Find("CranesEnvironment").transform.GetChild(i).gameObject;
    }

    // Zed's lines, tapped through.
    static void Talk()
    {
        // Each tap advances one line, so the loop ends only once the dialogue closes.
        while (DialogViewer.I.IsDialogShow)
        {
            Tap("StoryDialogNext");
        }
    }

    static void Tap(string name)
    {
        Program.Command("click " + name);
        Engine.Run(1f);
    }

    [Fact]
    public void TheVanIsStolenFromItsGuardsInAMaskAndDrivenToThePort()
    {
        StoryChainTests.StartAt("SubMissionHiJackMissionPrototype");
        Assert.Equal("Go to Z!", MissionTooltip.Instance.GetMessage());
        Walk("HeistZed");
        Talk();

        GameObject.Find("ClothesShopDoor").SendMessage("OnTriggerEnter", Player.Info.GO.GetComponent<Collider>());
        Engine.Step();
        Tap("EnterHouseApply");
        // Money reads 5000 once the shop is entered, before the mask is bought.
        Assert.Equal(5000, PlayerController.I.ControlCurrency.Money);
        Tap("ClothesShopCategory0");
        Tap("ClothesShopBuy");
        Tap("ClothesShopBack");
        Talk();
        Assert.Equal("Intercept cars!", MissionTooltip.Instance.GetMessage());
        // Van1 is immortal while its guards live and loses that once all three are dead.
        Assert.True(GameObject.Find("Van1").GetComponentInChildren<CarLife>().Immortal);

        Walk("InterceptVans");
        Talk();
        Walk("BlockRoad");
        Assert.Equal("Kill them!", MissionTooltip.Instance.GetMessage());
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("VanGuard" + i).GetComponent<CharacterInfo>().LifeControl.SetDamage(1000, true, null);
        }
        Engine.Run(1f);
        Assert.Equal("Steal the van!", MissionTooltip.Instance.GetMessage());
        Assert.False(GameObject.Find("Van1").GetComponentInChildren<CarLife>().Immortal);

        // The player is placed one unit beside the van so the vehicle button can seat him.
        Player.Info.TF.position = GameObject.Find("Van1").transform.position + new Vector3(1f, 0f, 0f);
        Engine.Run(1f);
        Tap("VehicleButton");
        Engine.Run(2f);
        // Taking the van raises three stars. Setting the stars to 0 moves the tooltip on to the
        // port.
        Assert.Equal(3, ControllerMiscPolice.I.Stars);
        Assert.Equal("Get away from the police", MissionTooltip.Instance.GetMessage());
        // The police are shaken off (the stars fall to none).
        ControllerMiscPolice.I.Stars = 0;
        Engine.Run(1f);
        Assert.Equal("Go to port!", MissionTooltip.Instance.GetMessage());

        Walk("Port");

        // Reaching the port removes the mission object and starts a cut scene. Three seconds
        // later, mission entry 3 is complete, crane 2 is active and the player stands at (220, 0,
        // -110).
        Assert.Null(GameObject.Find("HiJackMissionPrototype"));
        Assert.True(CutSceneCamera.I.gameObject.activeSelf);
        Assert.False(Crane(2).activeSelf);
        Engine.Run(3f);
        Assert.Equal(1, StaticData.PD.CompletedMissions[3]);
        Assert.True(Crane(2).activeSelf);
        Assert.Equal(new Vector3(220f, 0f, -110f), Player.Info.TF.position);
    }

    // The crane's magnet touches a container, as the engine reports it, and swings it over its
    // drop zone.
    static void Carry(string container, string zone)
    {
        GameObject magnet = GameObject.Find("CraneMagnet");
        Transform box = GameObject.Find(container).transform;
        magnet.SendMessage("OnTriggerEnter", box.GetComponent<Collider>());
        Engine.Run(1f);
        // The magnet moves by the zone's position minus the container's, so the held box lands
        // exactly on the zone. For example, a box at (0, 0, 0) and a zone at (5, 0, 2) move the
        // magnet by (5, 0, 2).
        magnet.transform.position += GameObject.Find(zone).transform.position - box.position;
        Engine.Run(1f);
    }

    [Fact]
    public void TheCraneCarriesBothContainersIntoTheirZones()
    {
        StoryChainTests.StartAt("SubMissionCraneMission");
        Assert.True(MiniKostilMissionController.I.HaveMission);
        // Container 2 first: the mission does not take it, so the magnet lets it go.
        GameObject.Find("CraneMagnet").SendMessage("OnTriggerEnter", GameObject.Find("Container2").GetComponent<Collider>());
        Carry("Container1", "DeliverContainer1");
        Assert.Equal(GameObject.Find("DeliverContainer1").transform.position, GameObject.Find("Container1").transform.position);
        Carry("Container2", "DeliverContainer2");

        // After both deliveries the mission object is gone, mission entry 3 is complete and the
        // controller holds no mission.
        Assert.Null(GameObject.Find("CraneMission"));
        Assert.Equal(1, StaticData.PD.CompletedMissions[3]);
        Assert.False(MiniKostilMissionController.I.HaveMission);
    }

    [Fact]
    public void TheCutScenesAroundTheEscapePinTheStarsChaseTheTruckAndEmptyTheStreets()
    {
        StoryChainTests.StartAt("SubMissionCutScene1_1", "SubMissionCutScene1_2", "SubMissionCutScene1_3", "SubMissionSceneForMission2");
        // The scene opens with three stars and the player at (31, 0, -31). Two seconds later the
        // stars are cleared, the player is moved and a police car chases from ChasePolice2.
        Assert.Equal(3, ControllerMiscPolice.I.Stars);
        Assert.Equal(new Vector3(31f, 0f, -31f), Player.Info.TF.position);

        Engine.Run(2f);
        Assert.Equal(0, ControllerMiscPolice.I.Stars);
        Assert.Equal(new Vector3(0f, 0f, -95f), Player.Info.TF.position);
        Assert.NotNull(GameObject.Find("ChasePolice2").transform.GetChild(0).GetComponent<CarLife>());

        int completed = 0;
        // The id of the mission the scenes complete is captured. 1 is expected after the escape
        // dialogue.
        MiniKostilMissionController.I.CompleteMission += id => completed = id;
        Engine.Run(2f);
        Assert.Equal(new Vector3(12f, 0f, -110f), Player.Info.TF.position);
        Assert.Equal("Zed: We made it. Lie low for a while.", GameObject.Find("StoryDialogText").GetComponent<UnityEngine.UI.Text>().text);
        // Spawning of walkers by distance stays off through both scenes.
        Assert.False(WalkerMetaController.I.IsSpawningOnDistance);
        Engine.Run(2f);
        Assert.Equal(1, completed);

        Assert.Equal(new Vector3(-38f, 0f, 20f), Player.Info.TF.position);
        Assert.False(WalkerMetaController.I.IsSpawningOnDistance);
        Engine.Run(2f);
        Assert.True(DialogViewer.I.IsDialogShow);
    }

    [Fact]
    public void TheLaterCutScenesArmThePlayerOnTheStorageRoofCompleteMissionFourAndSetTheCopsOnHim()
    {
        StoryChainTests.StartAt("SubMissionCutScene5_1", "SubMissionMission3CoolCutScene", "SubMissionMission4_CutScene");
        Assert.Equal(new Vector3(-22f, 0f, -80f), Player.Info.TF.position);
        Engine.Run(2f);
        // The roof scene arms the player with the M_2004. Two seconds later the player moves from
        // (0, 0, 95) to (0, 0, 110) and mission entry 4 is complete.
        Assert.Equal(WeaponsKinds.M_2004, PlayerController.I.ControlWeapon.CurrentTypeWeapon);

        Assert.Equal(new Vector3(0f, 0f, 95f), Player.Info.TF.position);
        Engine.Run(2f);
        Assert.Equal(new Vector3(0f, 0f, 110f), Player.Info.TF.position);
        Assert.Equal(1, StaticData.PD.CompletedMissions[4]);

        Engine.Run(2.5f);
        // Half a second after that, the first AimingCop targets the player's transform.
        Assert.Equal(Player.Info.TF, GameObject.Find("AimingCop1").transform.GetChild(0).GetComponent<CharacterInfo>().CombatControl.Target);
    }

    [Fact]
    public void ZedShootsTommyWhileThePlayerAimsAtHim()
    {
        StoryChainTests.StartAt("SubMissionSceneForMission2_5");
        Assert.Equal(new Vector3(-38f, 0f, 24f), Player.Info.TF.position);

        Engine.Run(2f);
        var weapons = PlayerController.I.ControlWeapon;
        Assert.Equal(WeaponsKinds.G_17, weapons.CurrentTypeWeapon);
        // Zed targets Tommy while the player holds the G_17. Two seconds later Tommy's blood
        // appears, Zed's target is cleared, and the closing line follows after two more seconds.
        Assert.Equal(GameObject.Find("Tommy").transform, GameObject.Find("Zed").GetComponent<CharacterInfo>().CombatControl.Target);

        Engine.Run(2f);
        Assert.NotNull(GameObject.Find("BloodTommy"));
        Assert.Null(GameObject.Find("Zed").GetComponent<CharacterInfo>().CombatControl.Target);
        Engine.Run(2f);
        Assert.Equal("Zed: It's done. Take his car to the garage.", GameObject.Find("StoryDialogText").GetComponent<UnityEngine.UI.Text>().text);
    }
}
