/*
 * Runs the tutorials: the pausing splash hints, the locked-down rifle purchase, the new player's
 * robbery intro and tutorial mission, and the hallway shoot-out that teaches cover and targeting.
 * City.Start(true, true) starts a new player's first game, and PlayTheIntro advances the intro by
 * its timings and one look-around drag. Several tests capture console output, by hand or through
 * CoreTests.Output, and assert that no exception text appears, since an error inside a frame shows
 * up only there. Shared static state is restored or reset around the tests that change it: the
 * current story mission list and a counted mission's static counters.
 */
using PrilaVan;
using System.Reflection;
using Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests
{
    static bool Live(string name)
    {
        // A button counts as live when its Button component is enabled, not merely when it is
        // shown.
        return GameObject.Find(name).GetComponent<Button>().enabled;
    }

    [Fact]
    public void APlayerDeathWithTheStoryControllerRegisteredGoesOnToTheRespawn()
    {
        City.Start();
        Assert.NotNull(ControllerGlobalMission.I);
        // With restart already marked as clicked, the death goes straight on to the respawn, and
        // within 5 seconds the player is alive again.
        WalkLifeController.I.IClickedRestart = true;
        Player.Info.LifeControl.SetDamage(150, true, null);
        Engine.Run(5f);
        Assert.True(Player.Info.LifeControl.isLived);
    }

    [Fact]
    public void TheSplashHintPausesTheGameAndTheBackgroundClosesItAfterADelay()
    {
        City.Start();
        SplashTutorial.I.SetOnTutorial(SplashTutorialType.NotClick);
        Assert.True(GameController.Paused);
        Assert.NotNull(GameObject.Find("SplashNotClick"));
        // A background click in the first moments is ignored and the game stays paused; after 1.6
        // seconds the same click closes the hint and unpauses.
        Program.Command("click SplashBackground");
        Assert.True(GameController.Paused);

        Engine.Run(1.6f);
        Program.Command("click SplashBackground");
        Assert.False(GameController.Paused);
        Assert.Null(GameObject.Find("SplashOverlay"));
    }

    [Fact]
    public void ASplashHintClosedMidWayShowsItsFingersFromTheSamePlaceAgain()
    {
        City.Start();
        var finger = (RectTransform)SplashTutorial.I.transform.Find("SplashOverlay/SplashRightFinger");
        // The finger is reached by its path under the tutorial, which works while it is inactive.
        // Its position is read before the hint, one frame in, and after closing.
        Vector2 start = finger.anchoredPosition;
        SplashTutorial.I.SetOnTutorial(SplashTutorialType.Moving);
        Engine.Step();
        Vector2 first = finger.anchoredPosition;
        Engine.Run(1.6f);
        Program.Command("click SplashBackground");
        Assert.False(GameController.Paused);
        Assert.NotEqual(start, finger.anchoredPosition);

        SplashTutorial.I.SetOnTutorial(SplashTutorialType.Moving);
        Engine.Step();
        // When the hint reopens, the finger starts where it first started, not where the closed
        // animation left it.
        Assert.Equal(first, finger.anchoredPosition);
    }

    [Fact]
    public void TheRifleShopTutorialLeavesOnlyTheLitButtonLiveAndEachClickAdvances()
    {
        City.Start();
        // Rifles are unlocked and 3000 money added so the purchase can go through.
        WeaponShopEnabler.I.SetAvailableCategory(WeaponsSubTypes.RIFLE);
        PlayerController.I.ControlCurrency.Money += 3000;
        KostylForTutorial.I.StartWeaponRifleTutor();
        Engine.Step();
        GameObject.Find("WeaponShopDoor").SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>());
        Program.Command("click EnterHouseApply");
        Assert.True(Live("WeaponShopCategory3"));
        Assert.False(Live("WeaponShopBuy"));
        Assert.False(Live("WeaponShopBack"));

        // Back is dead at this step, so clicking it leaves the shop open.
        Program.Command("click WeaponShopBack");
        Assert.NotNull(GameObject.Find("WeaponShopUI"));
        Program.Command("click WeaponShopCategory3");
        Assert.True(Live("WeaponShopBuy"));
        Assert.False(Live("WeaponShopCategory3"));
        Program.Command("click WeaponShopBuy");
        Assert.True(Live("WeaponShopBack"));
        Program.Command("click WeaponShopBack");
        Assert.Null(GameObject.Find("WeaponShopUI"));
        // GameObject.Find does not find inactive objects, so the hidden Buy button is reached
        // through the canvas transform. Its Button must be enabled again once the tutorial is
        // over.
        Assert.True(GameObject.Find("Canvas").transform.Find("WeaponShopUI/WeaponShopBuy").GetComponent<Button>().enabled);
    }

    static string Tooltip()
    {
        return MissionTooltip.Instance.GetComponent<Text>().text;
    }

    // The tutorial scene's intro before the tutorial mission: the cut-scene's part 1, the look
    // around on the camera's touch pad, part 2.
    static void PlayTheIntro()
    {
        // 12.5 seconds is part 1 of the cut-scene up to the look-around (4.5 + 1.5 + 6.5 in the
        // first-game test), and 4.5 seconds is part 2 after the drag.
        Engine.Run(12.5f);
        Program.Command("drag TouchPad 600 0 1");
        Engine.Run(4.5f);
    }

    [Fact]
    public void ANewPlayersFirstGamePlaysTheRobberyIntroThenTheTutorialMission()
    {
        City.Start(true, true);
        // No tutorial mission exists until the intro hands over.
        Assert.Null(Object.FindObjectOfType<MissionTutorialMain>());
        // Part 1: the camera has fallen after the explosion, Zed speaks, the robbers run.
        Engine.Run(4.5f);
        Assert.Equal("Zed: Wake up, we have to move. The police are right behind us.", GameObject.Find("StoryDialogText").GetComponent<Text>().text);
        Engine.Run(1.5f);
        Vector3 start = GameObject.Find("PlayerStart").transform.position;
        // Six seconds in, the robber has left the start point.
        Assert.NotEqual(start, GameObject.Find("RobberPlayer").transform.position);

        // The look around, then part 2 hands over and the tutorial mission starts.
        Engine.Run(6.5f);
        Assert.NotNull(GameObject.Find("LookHint"));
        Program.Command("drag TouchPad 600 0 1");
        // The drag removes the look hint at once.
        Assert.Null(GameObject.Find("LookHint"));
        Engine.Run(4.5f);
        Assert.Null(GameObject.Find("RobberPlayer"));
        Assert.True(GameObject.Find("OldZed").GetComponent<ZedTutorialAI>().enabled);
        // The handover must leave the player's AI inactive and the game panel on.
        Assert.Equal(ImprovedAICharacterControl.AIStateControl.NoActive, Player.Info.AI.State);
        Assert.True(UIGamePanel.I.gameObject.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<MissionTutorialPart2>());
    }

    [Fact]
    public void ANewPlayersTutorialMissionRunsToTheCraneAndCompletesMissionOne()
    {
        City.Start(true, true);
        PlayTheIntro();
        Engine.Run(12f);
        Assert.Null(GameObject.Find("Zed"));
        Assert.Equal("Get in the car", Tooltip());
        Assert.True(MiniKostilMissionController.I.HaveMission);
        // The intro's second look around turns the camera back.
        Program.Command("drag TouchPad -600 0 1");

        // Moving toward the car brings up the seat hint, which pauses the game until its button
        // takes the player into the car.
        Program.Command("drag MoveJoystick 100 0 2.2");
        Engine.Run(2f);
        Assert.True(GameController.Paused);
        Program.Command("click SplashCarSeatButton");
        Engine.Run(3f);
        var car = (CarInfo)Player.Info.GetCarControl.GetCurrentVehicle();
        Assert.Equal("TutorialCar(Clone)", car.name);
        Assert.Equal("Go to port", Tooltip());

        // Reaching the port starts the crane part, during which the player object is switched off.
        GameObject.Find("PortCheckpoint").SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Engine.Run(3f);
        Assert.False(Player.Info.GO.activeSelf);
        // The magnet's trigger is fired with the container's collider. 35 seconds then carry the
        // crane to the end, which stores mission 1 as completed and switches the player back on.
        GameObject.Find("Magnet").SendMessage("OnTriggerEnter", GameObject.Find("TutorialContainer").GetComponent<Collider>());
        Engine.Run(35f);
        Assert.True(StaticData.PD.CompletedMissions.ContainsKey(1));
        Assert.False(MiniKostilMissionController.I.HaveMission);
        Assert.True(Player.Info.GO.activeSelf);
        Assert.Null(GameObject.Find("MissionTutorialMain"));
    }

    [Fact]
    public void InTheHallwayThePlayerRunsToTheStartCoverAndASwipeRunsToTheNextAsTheShootOutTutorialGoesOn()
    {
        // Console output goes to a writer and is put back in finally, so a failed assertion does
        // not leave later tests writing into it.
        var console = System.Console.Out;
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        HallwayMission hallway;
        int armour;
        try
        {
            StoryChainTests.StartAt("SubMissionMission2_2");
            Engine.Run(3f);
            hallway = GameObject.Find("Hallway").GetComponent<HallwayMission>();
            // At the start the player stands at the hallway's start cover.
            Assert.Same(hallway.StartPoint, hallway.CurrentCoverPoint);
            var targeter = Object.FindObjectOfType<TargeterController>();
            armour = hallway.Lines[1].EnemiesInLine[0].selfHealther.ARMOR;

            // A tap locks the pistol on gunman 00 before he falls.
            PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.G_17, 34);
            // Ammo is added before the pistol is chosen, and the tap aims at gunman 00's position
            // on screen.
            Program.Command("click ChooseWeaponPISTOL");
            Vector3 body = Camera.main.WorldToScreenPoint(hallway.Lines[0].EnemiesInLine[0].transform.position);
            Program.Command("tap " + (int)body.x + " " + (int)body.y);
            hallway.Lines[0].EnemiesInLine[0].selfHealther.SetDamage(200, true, null);
            // Gunman 00 falling brings up the swipe finger, and the drag removes it.
            Assert.NotNull(GameObject.Find("ShootoutFinger"));
            Program.Command("drag TouchPad 200 0 0.1");
            Assert.Null(GameObject.Find("ShootoutFinger"));
            Engine.Run(2f);
            Assert.Equal(hallway.Lines[0].LinePoints[1].transform.position, Player.Info.TF.position);
            Assert.Equal("HallwayEnemy01Model", targeter.target.transform.parent.name);

            // Gunman 01's bursts go at the player, not at line 1, which comes up unhurt when line
            // 0 has fallen. No cover walls stand in the host's hallway, so the player is kept alive.
            Player.Info.LifeControl.isInvulnerable = true;
            Engine.Run(4f);
            hallway.Lines[0].EnemiesInLine[1].selfHealther.SetDamage(200, true, null);
            Engine.Run(1.5f);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", output.ToString());
        Assert.All(hallway.Lines[1].EnemiesInLine, gunman => Assert.Equal((gunman.selfHealther.Health, armour), (gunman.selfHealther.HP, gunman.selfHealther.ARMOR)));
    }

    static GameObject Hallway()
    {
        return GameObject.Find("HallwayScene").transform.Find("Hallway").gameObject;
    }

    [Fact]
    public void AimingInAHallwayThatIsOnBeforeItsShootOutTutorialStartsThrowsNothing()
    {
        string output = CoreTests.Output(() =>
        {
            City.Start();
            // As a scene that keeps the hallway on would have it.
            GameObject hallway = Hallway();
            // The hallway is switched on before any tutorial exists; the tap must still find a
            // target, and the second after it must log no exception.
            hallway.SetActive(true);
            Player.Info.TF.position = hallway.GetComponent<HallwayMission>().StartPoint.transform.position;
            PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.G_17, 34);
            Program.Command("click ChooseWeaponPISTOL");
            Engine.Run(1f);
            Vector3 body = Camera.main.WorldToScreenPoint(hallway.GetComponent<HallwayMission>().Lines[0].EnemiesInLine[0].transform.position);
            Program.Command("tap " + (int)body.x + " " + (int)body.y);
            Assert.True(PlayerCrosshair.Instance.HAS_TARGET);
            Engine.Run(1f);
        });
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheShootOutTutorialWaitsForAGunmanNotReadyAtItsStartAndMarksEachGunmanOnce()
    {
        StoryChainTests.StartAt("SubMissionMission2_2");
        // Gunman 01's bones are not there yet when the mission starts the tutorial.
        Transform hips = Hallway().transform.Find("HallwayEnemy01/HallwayEnemy01Model/Hips");
        // Renaming the bone means it cannot be found by its name, and for 3 seconds no targeter
        // appears. One frame after the name comes back, the tutorial marks gunman 00.
        hips.name = "Pelvis";
        Engine.Run(3f);
        Assert.Null(Object.FindObjectOfType<TargeterController>());
        hips.name = "Hips";
        Engine.Step();
        var targeter = Object.FindObjectOfType<TargeterController>();
        Assert.Equal("HallwayEnemy00Model", targeter.target.transform.parent.name);

        HallwayMission hallway = Hallway().GetComponent<HallwayMission>();
        hallway.Lines[0].EnemiesInLine[0].selfHealther.SetDamage(200, true, null);
        Program.Command("drag TouchPad 200 0 0.1");
        Engine.Run(2f);
        // After gunman 00 falls and the swipe, the marker moves to gunman 01.
        Assert.Equal("HallwayEnemy01Model", targeter.target.transform.parent.name);
    }

    [Fact]
    public void ACopyOfTheShootOutTutorialOrItsDisablingLeavesTheGunmenAndTheLiveTutorialAlone()
    {
        string output = CoreTests.Output(() =>
        {
            StoryChainTests.StartAt("SubMissionMission2_2");
            Engine.Run(3f);
            NewShootoutTutorial live = NewShootoutTutorial.I;
            Assert.NotNull(live);
            // A second one with its targeter destroys itself at once.
            var holder = new GameObject("ShootoutTutorialCopy");
            holder.SetActive(false);
            var copy = holder.AddComponent<NewShootoutTutorial>();
            typeof(NewShootoutTutorial).GetField("m_TargeterPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, Resources.Load<GameObject>("UI/ShootoutTargeter"));
            holder.SetActive(true);
            Engine.Step();
            Assert.Same(live, NewShootoutTutorial.I);

            // Switched off while it marks gunman 00, it lets him fall unnoticed.
            live.enabled = false;
            // Gunman 00 dies while the tutorial is disabled, and one second must then pass with no
            // exception.
            Hallway().GetComponent<HallwayMission>().Lines[0].EnemiesInLine[0].selfHealther.SetDamage(200, true, null);
            Engine.Run(1f);
        });
        Assert.DoesNotContain("Exception", output);
    }

    // A story mission as the story controller makes it; it counts its openings and closings.
    class CountedMission : MonoBehaviour, IMission<MissionInfo>
    {
        /// <summary>
        /// Static counters, reset before use, because the story controller makes its own instance
        /// from the registered prefab.
        /// </summary>
        public static int Opened, Closed;
        public void InitMission(MissionInfo info, IControllerMission control) { }
        public void OpenMission() { Opened++; }
        public void CloseMission() { Closed++; }
    }

    [Fact]
    public void AStoryMissionsStartClosesTheOpenMissionsAndTheirTurningOnAgainReopensThem()
    {
        City.Start();
        var prefab = new GameObject("CountedMission");
        prefab.AddComponent<CountedMission>();
        // Registered under the mission prefab path that InnerPath names, so the story controller
        // loads this object.
        Resources.Register("Missions/MissionPrefabs/CountedMission", prefab);
        var info = new MissionInfo { Data = new MissionData { InnerPath = "CountedMission" } };
        MissionInfo[] current = StaticMissionData.CurrentMission;
        // The story's current mission list is swapped for the one counted mission and put back in
        // finally.
        StaticMissionData.CurrentMission = new[] { info };
        try
        {
            CountedMission.Opened = CountedMission.Closed = 0;
            var story = Object.FindObjectOfType<ControllerMissionMainStory>();
            // InitMissions opens the mission once. Its change to Start closes the open missions,
            // this one included, and turning missions on again reopens it.
            story.InitMissions();
            Assert.Equal(1, CountedMission.Opened);
            info.State = MissionState.Start;
            story.OnChangeMission(info);
            Assert.Equal(1, CountedMission.Closed);
            ControllerGlobalMission.I.ActiveMissions(true);
            Assert.Equal(2, CountedMission.Opened);
        }
        finally
        {
            StaticMissionData.CurrentMission = current;
        }
    }

    [Fact]
    public void LosingTheTutorialCarReplaysTheDriveToThePort()
    {
        City.Start(true, true);
        PlayTheIntro();
        Engine.Run(12f);
        var part = Object.FindObjectOfType<MissionTutorialPart2>();
        CarInfo car = GameObject.Find("TutorialCar(Clone)").GetComponent<CarInfo>();
        // 100000 damage destroys the car. Within 4 seconds the old part is destroyed, which
        // Unity's == reports as null, and a fresh part is running.
        car.LifeControl.SetDamage(100000f);
        Engine.Run(4f);
        Assert.True(part == null);
        Assert.True(Object.FindObjectOfType<MissionTutorialPart2>() != null);
        Engine.Run(12f);
        Assert.Equal("Get in the car", Tooltip());
        Assert.False(GameController.Paused);
        // Twelve seconds later the same car is back and active at (-10, 0, -10), the game is
        // unpaused and the tooltip is at its first step.
        Assert.Equal(new Vector3(-10f, 0f, -10f), car.TF.position);
        Assert.True(car.GO.activeSelf);
    }
}
