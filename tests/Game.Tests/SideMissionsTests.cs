/*
 * Plays the side missions handed out by quest givers, from acceptance to success or failure,
 * through the game's own triggers, clicks and timed engine runs. Meet fires a giver's trigger by
 * its number and returns its SOLTAZOQuestGiver, and the tests follow that giver's MissionInfo for
 * state, timers, counts and reward. Running asks SOLTAZOMissionControl whether a task is current,
 * and RunUntil advances time in tenths of a second until a condition holds. Vehicle missions use
 * VehicleAt, GetIn and Reach to find a car at its places, board it with the enter button and touch
 * mission points with its collider. Money is read before acceptance so a reward can be checked as
 * the difference.
 */
using System.Linq;
using SOLTAZO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SideMissionsTests
{
    static Collider PlayerBody
    {
        get { return GameObject.Find("Player").GetComponent<Collider>(); }
    }

    // The player walks into the giver's trigger, as the engine would report it.
    static SOLTAZOQuestGiver Meet(int id)
    {
        // Givers are found by the name QuestGiver plus the number. The tests use 1 for the car
        // theft, 2 for the courier run, 3 for the kill mission, 4 for survival and 5 for the race.
        GameObject giver = GameObject.Find("QuestGiver" + id);
        giver.SendMessage("OnTriggerEnter", PlayerBody);
        return giver.GetComponent<SOLTAZOQuestGiver>();
    }

    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static bool Running
    {
        get
        {
            var info = new MissionTaskInfo();
            // The filled info is thrown away; only the returned flag is used.
            return SOLTAZOMissionControl.GetTaskInfo(ref info);
        }
    }

    // Frames until the condition holds, for at most the given seconds.
    static bool RunUntil(System.Func<bool> condition, float seconds)
    {
        // The condition is checked before each 0.1 second run and once more at the end. With 10
        // seconds at most 100 runs happen, and a condition that already holds costs none.
        for (float t = 0f; t < seconds && !condition(); t += 0.1f)
        {
            Engine.Run(0.1f);
        }
        return condition();
    }

    [Fact]
    public void AKillMissionFromAGiverShowsOnTheTaskPanelAndFailsWhenItsTimeRunsOut()
    {
        City.Start();
        Engine.Step();
        // One frame after the start, the arrow toward a ready giver is switched on.
        Assert.True(GameObject.Find("RailsGiverArrow").GetComponent<RailsGiverArrow>().arrowEnabled);
        SOLTAZOQuestGiver giver = Meet(3);
        SOLTAZOMissionInfo mission = giver.Info.MissionInfo;
        Assert.True(Shown("QuestGiverReady"));
        Assert.Equal(mission.Name, TextOf("QuestGiverMissionName"));
        // The reward label is the money reward with a plus sign, for example +500 for a reward of
        // 500.
        Assert.Equal("+" + mission.Reward.Rewards["money"], TextOf("QuestGiverReward1"));

        Program.Command("click QuestGiverAccept");
        Assert.False(Shown("QuestGiverPanel"));
        Assert.True(Running);
        // Once its mission is accepted, the giver waits instead of offering another.
        Assert.Equal(SOLTAZOQuestGiverState.Wait, giver.Info.State);

        Program.Command("click TasksButton");
        Assert.Equal("Big Joe", TextOf("TaskGiver"));
        Assert.False(Shown("TaskNotAvailable"));

        // Running to 5 seconds before the time limit leaves the mission going; the following 10
        // seconds at most must cross the limit and end it with the failure banner.
        Engine.Run((float)mission.TargetTimer.TotalSeconds - 5f);
        Assert.True(Running);
        Assert.True(RunUntil(() => !Running, 10f));
        Assert.True(Shown("MissionFailed"));
        // The failure banner goes away on its own within 6 seconds.
        Engine.Run(6f);
        Assert.False(Shown("MissionFailed"));
    }

    [Fact]
    public void TheTaskTabRestartsTheMissionAndSkipsIt()
    {
        City.Start();
        SOLTAZOMissionInfo mission = Meet(3).Info.MissionInfo;
        Program.Command("click QuestGiverAccept");
        Engine.Run(5f);
        // After 5 seconds the timer has dropped below its limit, and the restart must refill it
        // exactly.
        Assert.True(mission.CurrentTimer < mission.TargetTimer);

        Program.Command("click TasksButton");
        Program.Command("click TaskRestart");
        Assert.True(Running);
        Assert.Equal(mission.TargetTimer, mission.CurrentTimer);

        // Skip cancels the mission rather than failing it, closes the task panel and marks the
        // task slot empty.
        Program.Command("click TaskSkip");
        Assert.False(Running);
        Assert.Equal(SOLTAZOMissionState.Cancel, mission.State);
        Assert.True(Shown("TaskNotAvailable"));
        Assert.False(Shown("MissionTaskPanel"));
    }

    [Fact]
    public void AWaitingGiverCountsDownAndOffersItsNextMissionWhenTheDelayIsOver()
    {
        City.Start();
        SOLTAZOQuestGiver giver = Meet(3);
        Program.Command("click QuestGiverAccept");
        Program.Command("click TasksButton");
        Program.Command("click TaskSkip");

        // Meeting the giver again during its delay shows the wait view instead of an offer.
        Meet(3);
        Assert.True(Shown("QuestGiverWait"));
        Engine.Run(1.1f);
        // The wait time reads in minutes and seconds; about a second in, it must start with 04:5.
        Assert.StartsWith("04:5", TextOf("QuestGiverWaitTime"));

        // The player stays until the delay, counted in real time, is over.
        giver.Info.BeginTimeDelay = giver.Info.BeginTimeDelay.AddSeconds(-giver.Info.SecondsDelay);
        // One frame is enough for the giver to see that the delay is over and show its next
        // mission as ready.
        Engine.Step();
        Assert.True(Shown("QuestGiverReady"));
        SOLTAZOMissionInfo mission = giver.Info.MissionInfo;
        Program.Command("click QuestGiverAccept");
        Engine.Run(3f);
        Assert.True(Running);
        // After 3 seconds the new mission's timer has started counting down.
        Assert.True(mission.CurrentTimer < mission.TargetTimer);
    }

    // The one vehicle standing at one of the places.
    static VehicleInfo VehicleAt(params Transform[] places)
    {
        // Every collider within 1 unit of any place is checked, and Single throws unless exactly
        // one of them carries a VehicleInfo.
        return places.SelectMany(place => Physics.OverlapSphere(place.position, 1f))
            .Select(c => c.GetComponent<VehicleInfo>()).Single(v => v != null);
    }

    // The player walks up to the vehicle and gets in with the enter button.
    static void GetIn(VehicleInfo vehicle)
    {
        // The player is placed 2.5 units beside the car, and one second runs so the enter button
        // can appear before it is clicked; boarding gets 4 seconds.
        Player.Info.TF.position = vehicle.TF.position + new Vector3(-2.5f, 0f, 0f);
        Engine.Run(1f);
        Program.Command("click VehicleButton");
        Engine.Run(4f);
        Assert.Same(vehicle, Player.Info.GetCarControl.GetCurrentVehicle());
    }

    // The player's vehicle reaches the point: the engine reports the contact.
    static void Reach(string point)
    {
        VehicleInfo vehicle = Player.Info.GetCarControl.GetCurrentVehicle();
        GameObject target = GameObject.Find(point);
        vehicle.TF.position = target.transform.position;
        // The contact is reported with the car's collider, not the player's.
        target.SendMessage("OnTriggerEnter", vehicle.GetComponent<Collider>());
    }

    [Fact]
    public void AStolenCarDeliveredToThePointPaysTheReward()
    {
        City.Start();
        SOLTAZOMissionInfo mission = Meet(1).Info.MissionInfo;
        int money = PlayerController.I.ControlCurrency.Money;
        Program.Command("click QuestGiverAccept");
        // The delivery point stays hidden until the player sits in the car to be stolen.
        Assert.Null(GameObject.Find("StealDeliveryPoint"));
        Assert.True(MiniKostilMissionController.I.HaveMission);

        // The car may stand at either of two places.
        VehicleInfo car = VehicleAt(GameObject.Find("StealCarPlace1").transform, GameObject.Find("StealCarPlace2").transform);
        GetIn(car);
        Assert.True(Shown("StealDeliveryPoint"));

        Reach("StealDeliveryPoint");
        Assert.Equal(SOLTAZOMissionState.Complete, mission.State);
        // The reward is paid in full: money afterwards is the amount before acceptance plus the
        // reward.
        Assert.Equal(money + mission.Reward.Rewards["money"], PlayerController.I.ControlCurrency.Money);
        Assert.True(Shown("MissionCompleted"));
        Assert.Equal(mission.Reward.Rewards["money"].ToString(), TextOf("MissionCompletedCoins"));
        Assert.False(MiniKostilMissionController.I.HaveMission);
        // The arrow to a ready giver shows again.
        Engine.Step();
        Assert.True(Shown("CheckPointArrow(Clone)"));
    }

    [Fact]
    public void ACourierCourseAddsTimeAtEachCheckpointAndCompletesAtTheLast()
    {
        City.Start();
        SOLTAZOMissionInfo mission = Meet(2).Info.MissionInfo;
        Program.Command("click QuestGiverAccept");
        // The mission lays out one of two courses; whichever one is shown is used, and its car
        // stands at its first child.
        string course = Shown("CourierCourse1") ? "CourierCourse1" : "CourierCourse2";
        GetIn(VehicleAt(GameObject.Find(course).transform.GetChild(0)));

        System.TimeSpan left = mission.CurrentTimer;
        Reach(course + "Point1");
        Engine.Run(1.1f);
        // Checkpoint 1 must add time: even after a further 1.1 second run, the timer stands more
        // than 18 seconds above its value before the checkpoint.
        Assert.True(mission.CurrentTimer.TotalSeconds > left.TotalSeconds + 18);
        // Each point appears only after the one before it is reached; point 2 leaves the mission
        // running and point 3 completes it.
        Assert.True(Shown(course + "Point2"));
        Reach(course + "Point2");
        Assert.Equal(SOLTAZOMissionState.Start, mission.State);
        Reach(course + "Point3");
        Assert.Equal(SOLTAZOMissionState.Complete, mission.State);
        Assert.True(Shown("MissionCompleted"));
    }

    static int ActiveArrows()
    {
        Transform arrows = GameObject.Find("CheckPointArrows").transform;
        // Only children whose own active flag is set are counted, whatever their parents' state.
        return Enumerable.Range(0, arrows.childCount).Count(i => arrows.GetChild(i).gameObject.activeSelf);
    }

    [Fact]
    public void ARaceIsWonByDrivingItsLapsFirstThenTheBikeIsLeft()
    {
        City.Start();
        SOLTAZOMissionInfo mission = Meet(5).Info.MissionInfo;
        int money = PlayerController.I.ControlCurrency.Money;
        Program.Command("click QuestGiverAccept");
        VehicleInfo car = Player.Info.GetCarControl.GetCurrentVehicle();
        Assert.NotNull(car);
        // 3.5 seconds covers the starting countdown, after which the timer label reads GO!
        Engine.Run(3.5f);
        Assert.Equal("GO!", TextOf("RaceTimer"));

        Transform checkPoint = GameObject.Find("RaceCheckPoint").transform;
        // The race has Difficulty / 2 laps in integer division, for example 2 laps at difficulty
        // 5. Each lap is four moves onto the checkpoint, whose position is read again each time
        // because it moves on once reached.
        for (int lap = 0; lap < mission.Difficulty / 2; lap++)
        {
            Engine.Step();
            // The lap label reads the current lap over the total, for example 1/2 on the first of
            // two laps.
            Assert.Equal((lap + 1) + "/" + mission.Difficulty / 2, TextOf("RaceLaps"));
            for (int point = 0; point < 4; point++)
            {
                car.TF.position = checkPoint.position;
                Engine.Step();
            }
        }
        Assert.Equal(SOLTAZOMissionState.Complete, mission.State);
        Assert.Equal(money + mission.Reward.Rewards["money"], PlayerController.I.ControlCurrency.Money);
        Assert.False(Shown("RaceInfo"));

        // The race was on a motorbike, whose seat the grid forced: the player gets off.
        Assert.Equal(SOLTAZOTypeMission.MotoRace, mission.TypeMission);
        Program.Command("click VehicleButton");
        Engine.Run(2f);
        Assert.False(Player.Info.GetCarControl.CharInVehicle);
        // Back on the bike after the race: no arrow points at the race's checkpoint again.
        int arrows = ActiveArrows();
        Program.Command("click VehicleButton");
        Engine.Run(3f);
        Assert.True(Player.Info.GetCarControl.CharInVehicle);
        Assert.Equal(arrows, ActiveArrows());
    }

    [Fact]
    public void ARaceIsLostWhenARivalDrivesItsLapsFirst()
    {
        City.Start();
        SOLTAZOMissionInfo mission = Meet(5).Info.MissionInfo;
        Program.Command("click QuestGiverAccept");
        // The player never drives here, so within 300 seconds a rival finishes first and the
        // mission fails.
        Assert.True(RunUntil(() => mission.State != SOLTAZOMissionState.Start, 300f));
        Assert.Equal(SOLTAZOMissionState.Fail, mission.State);
        Assert.True(Shown("MissionFailed"));
    }

    [Fact]
    public void TheTaskListShowsActiveOrCompletedTasksInEitherOrder()
    {
        City.Start();
        Program.Command("click TasksListButton");
        TasksControl list = GameObject.Find("TasksListPanel").GetComponent<TasksControl>();
        // Active means not complete. The counter and the visible views must both equal that count,
        // and in COMPLETE mode the counter shows the rest.
        int active = list.taskModels.Count(t => !t.isComplete);
        Assert.Equal(active.ToString(), TextOf("TasksNumber"));
        Assert.Equal(active, list.taskViews.Count(v => v.gameObject.activeSelf));

        Program.Command("click TasksModeButton");
        Assert.Equal("COMPLETE", TextOf("TasksMode"));
        Assert.Equal((list.taskModels.Count - active).ToString(), TextOf("TasksNumber"));

        Program.Command("click TasksOrderButton");
        Assert.Equal("DESCENDING", TextOf("TasksOrderButtonText"));
        // In descending order the first view holds the largest ID, which equals the number of
        // tasks.
        Assert.Equal(list.taskModels.Count, list.taskViews[0].model.ID);
    }

    [Fact]
    public void AKillMissionCountsTheKillsItAsksForUntilItsTarget()
    {
        City.Start();
        SOLTAZOMissionInfo mission = Meet(3).Info.MissionInfo;
        Program.Command("click QuestGiverAccept");
        // A KillingPeople mission of difficulty 5 or more counts only cops; otherwise every kill
        // counts.
        bool copsOnly = mission.TypeMission == SOLTAZOTypeMission.KillingPeople && mission.Difficulty >= 5;
        for (int second = 0; second < 60 && mission.State == SOLTAZOMissionState.Start; second++)
        {
            // People are gathered before each second runs, so some may be gone or dead by then.
            // Those are skipped, and so is everyone once the mission has left Start.
            NPC_HumanAI_Controller[] people = GameObject.FindGameObjectsWithTag("AI").Select(go => go.GetComponent<NPC_HumanAI_Controller>()).ToArray();
            Engine.Run(1f);
            foreach (NPC_HumanAI_Controller npc in people)
            {
                if (npc == null || !npc.character.LifeControl.isLived || mission.State != SOLTAZOMissionState.Start)
                {
                    continue;
                }
                int count = mission.CurrentCount;
                // 1000 damage credited to the player kills at once. The count must rise by exactly
                // one for a counted victim and stay the same otherwise.
                npc.character.LifeControl.SetDamage(1000, true, Player.Info.GO, Player.Info);
                bool counts = !copsOnly || npc.GetComponent<NPC_HumanAI_Townspeople>().IsCop;
                Assert.Equal(counts ? count + 1 : count, mission.CurrentCount);
            }
        }
        // Sixty one-second rounds must be enough to reach the target, and the count then equals it
        // exactly.
        Assert.Equal(SOLTAZOMissionState.Complete, mission.State);
        Assert.Equal(mission.TargetCount, mission.CurrentCount);
    }

    [Fact]
    public void SurvivalHoldsTheWantedLevelUntilItsTimeIsOver()
    {
        City.Start();
        SOLTAZOMissionInfo mission = Meet(4).Info.MissionInfo;
        int money = PlayerController.I.ControlCurrency.Money;
        // The player is made immortal so the police cannot end the survival run by killing them.
        Player.Info.LifeControl.Immortal = true;
        Program.Command("click QuestGiverAccept");
        // Acceptance sets the wanted level to the mission's TargetCount stars.
        Assert.Equal(mission.TargetCount, ControllerMiscPolice.I.Stars);

        Engine.Run((float)mission.TargetTimer.TotalSeconds - 5f);
        Assert.Equal(SOLTAZOMissionState.Start, mission.State);
        Assert.True(RunUntil(() => mission.State != SOLTAZOMissionState.Start, 10f));
        Assert.Equal(SOLTAZOMissionState.Complete, mission.State);
        // On completion the stars drop to 0 and the reward is paid.
        Assert.Equal(0, ControllerMiscPolice.I.Stars);
        Assert.Equal(money + mission.Reward.Rewards["money"], PlayerController.I.ControlCurrency.Money);
    }
}
