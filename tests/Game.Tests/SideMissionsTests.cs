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
            return SOLTAZOMissionControl.GetTaskInfo(ref info);
        }
    }

    // Frames until the condition holds, for at most the given seconds.
    static bool RunUntil(System.Func<bool> condition, float seconds)
    {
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
        Assert.Equal(1, GameObject.Find("CheckPointArrows").transform.childCount);
        SOLTAZOQuestGiver giver = Meet(3);
        SOLTAZOMissionInfo mission = giver.Info.MissionInfo;
        Assert.True(Shown("QuestGiverReady"));
        Assert.Equal(mission.Name, TextOf("QuestGiverMissionName"));
        Assert.Equal("+" + mission.Reward.Rewards["money"], TextOf("QuestGiverReward1"));

        Program.Command("click QuestGiverAccept");
        Assert.False(Shown("QuestGiverPanel"));
        Assert.True(Running);
        Assert.Equal(SOLTAZOQuestGiverState.Wait, giver.Info.State);

        Program.Command("click TasksButton");
        Assert.Equal("Big Joe", TextOf("TaskGiver"));
        Assert.False(Shown("TaskNotAvailable"));

        Engine.Run((float)mission.TargetTimer.TotalSeconds - 5f);
        Assert.True(Running);
        Assert.True(RunUntil(() => !Running, 10f));
        Assert.True(Shown("MissionFailed"));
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
        Assert.True(mission.CurrentTimer < mission.TargetTimer);

        Program.Command("click TasksButton");
        Program.Command("click TaskRestart");
        Assert.True(Running);
        Assert.Equal(mission.TargetTimer, mission.CurrentTimer);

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

        Meet(3);
        Assert.True(Shown("QuestGiverWait"));
        Engine.Run(1.1f);
        Assert.StartsWith("04:5", TextOf("QuestGiverWaitTime"));

        // The player stays until the delay, counted in real time, is over.
        giver.Info.BeginTimeDelay = giver.Info.BeginTimeDelay.AddSeconds(-giver.Info.SecondsDelay);
        Engine.Step();
        Assert.True(Shown("QuestGiverReady"));
        SOLTAZOMissionInfo mission = giver.Info.MissionInfo;
        Program.Command("click QuestGiverAccept");
        Engine.Run(3f);
        Assert.True(Running);
        Assert.True(mission.CurrentTimer < mission.TargetTimer);
    }
}
