/*
 * Plays the hallway mission from the story chain. It checks the start position, the first line of
 * dialogue and the auto-target, and that the mission completes once each cover line is cleared, in
 * either order. It also checks that gunmen shoot only after leaning out and that a tap locks a
 * gunman as the target. StartTheHallway and Kill hold the setup shared by the later tests. Private
 * state of EnemyHallway is read by reflection.
 */
using PrilaVan;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HallwayMissionTests
{
    [Fact]
    public void TheHallwayMissionOpensTheHallwayWithItsTutorialAndEndsWhenEveryGunmanFalls()
    {
        bool killed = false;
        System.Action onKilled = () => killed = true;
        // The static event is subscribed before the mission starts and removed after it ends, so
        // its firing on completion is caught.
        Mission2_2.PlayerKilled5Cop += onKilled;
        StoryChainTests.StartAt("SubMissionMission2_2");
        Engine.Run(3f);
        var hallway = GameObject.Find("Hallway").GetComponent<HallwayMission>();
        Assert.NotNull(Object.FindObjectOfType<Mission2_2>());
        Assert.Equal(hallway.StartPoint.transform.position, Player.Info.TF.position);
        Assert.Equal("Tommy: The cops are coming. Hold them off!", GameObject.Find("StoryDialogText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("HallwayEnemy00Model", Object.FindObjectOfType<TargeterController>().target.transform.parent.name);

        foreach (NewCoverLine line in hallway.Lines)
        {
            foreach (EnemyHallway gunman in line.EnemiesInLine)
            {
                // Each gunman takes 200 damage. One and a half seconds pass per line so the
                // mission reacts before the next line is killed.
                gunman.selfHealther.SetDamage(200, true, null);
            }
            Engine.Run(1.5f);
        }
        Engine.Run(2f);
        Mission2_2.PlayerKilled5Cop -= onKilled;

        Assert.True(killed);
        Assert.Null(Object.FindObjectOfType<Mission2_2>());
        // On completion the mission object is gone, the player is moved to (-30, 0, -150), and two
        // seconds later the police maximum is 5 stars.
        Assert.Equal(new Vector3(-30f, 0f, -150f), Player.Info.TF.position);
        Engine.Run(2f);
        Assert.Equal("Tommy: Not bad at all.", GameObject.Find("StoryDialogText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(5, ControllerMiscPolice.I.MaxStar);
    }

    static HallwayMission StartTheHallway()
    {
        StoryChainTests.StartAt("SubMissionMission2_2");
        Engine.Run(3f);
        return GameObject.Find("Hallway").GetComponent<HallwayMission>();
    }

    static void Kill(NewCoverLine line)
    {
        foreach (EnemyHallway gunman in line.EnemiesInLine)
        {
            gunman.selfHealther.SetDamage(200, true, null);
        }
        Engine.Run(1.5f);
    }

    [Fact]
    public void TheHallwayIsDoneWhenTheLinesBehindTheFrontOneFellFirstOrAreSetFree()
    {
        HallwayMission hallway = StartTheHallway();
        // Clearing the back line first leaves the mission in PROCESS. The fall of the front line
        // then completes it.
        Kill(hallway.Lines[1]);
        Assert.Equal(HallwayMissionState.PROCESS, hallway.MissionState);
        Kill(hallway.Lines[0]);
        Assert.Equal(HallwayMissionState.COMPLETE, hallway.MissionState);

        // A last line that the scene marks free is passed over like a free line in the middle.
        hallway = StartTheHallway();
        hallway.Lines[1].isFreeLine = true;
        Kill(hallway.Lines[0]);
        Assert.Equal(HallwayMissionState.COMPLETE, hallway.MissionState);
    }

    [Fact]
    public void AGunmanShootsOnlyAfterLeaningOutOfHisCover()
    {
        HallwayMission hallway = StartTheHallway();
        // Invulnerability keeps the player alive through the 1000 frames.
        Player.Info.LifeControl.isInvulnerable = true;
        // InnerState and m_Character are read by name every frame, so renaming either of them
        // breaks this test.
        FieldInfo state = typeof(EnemyHallway).GetField("InnerState", BindingFlags.Instance | BindingFlags.NonPublic);
        FieldInfo character = typeof(EnemyHallway).GetField("m_Character", BindingFlags.Instance | BindingFlags.NonPublic);
        EnemyHallway[] gunmen = hallway.Lines[0].EnemiesInLine;
        var last = new object[gunmen.Length];
        // Shots fired while back in cover, waiting to lean out again.
        int hiddenShots = 0;
        var cage = new int[gunmen.Length];
        for (int frame = 0; frame < 1000; frame++)
        {
            Engine.Step();
            for (int i = 0; i < gunmen.Length; i++)
            {
                object now = state.GetValue(gunmen[i]);
                // SHOOTING may only follow STICK_OUT or SHOOTING itself.
                if ((ActionState)now == ActionState.SHOOTING && last[i] != null)
                {
                    Assert.Contains((ActionState)last[i], new[] { ActionState.STICK_OUT, ActionState.SHOOTING });
                }
                int inCage = ((CharacterInfo)character.GetValue(gunmen[i])).Inventory.Weapons.CurrentWeapon.Ammo.CurCountAmmoInCage;
                // A drop in rounds between two consecutive RELOAD_GUN frames counts as a shot
                // fired from cover. None may happen.
                if ((ActionState)now == ActionState.RELOAD_GUN && ActionState.RELOAD_GUN.Equals(last[i]) && inCage < cage[i])
                {
                    hiddenShots++;
                }
                cage[i] = inCage;
                last[i] = now;
            }
        }
        Assert.Equal(0, hiddenShots);
    }

    [Fact]
    public void ATapOnAGunmanLocksHimAndThePistolHurtsHimWhileNoFrameThrows()
    {
        var console = System.Console.Out;
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        try
        {
            StoryChainTests.StartAt("SubMissionMission2_2");
            // 34 pistol rounds are added so ChooseWeaponPISTOL has a weapon to select and fire.
            PlayerController.I.ControlWeapon.AddWeaponAmmo(WeaponsKinds.G_17, 34);
            Program.Command("click ChooseWeaponPISTOL");
            Engine.Run(3f);
            EnemyHallway gunman = GameObject.Find("Hallway").GetComponent<HallwayMission>().Lines[0].EnemiesInLine[0];
            Vector3 body = Camera.main.WorldToScreenPoint(gunman.transform.position);
            // The gunman's world position is projected to screen pixels and tapped there, which
            // must lock the crosshair on his model.
            Program.Command("tap " + (int)body.x + " " + (int)body.y);
            Assert.Equal("HallwayEnemy00Model", PlayerCrosshair.Instance.TARGET.name);

            Program.Command("drag AttackButton 0 0 1");
            // His armour takes the shots first.
            Assert.True(gunman.selfHealther.ARMOR < 100);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        // The whole sequence's console output must contain no logged exception.
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
