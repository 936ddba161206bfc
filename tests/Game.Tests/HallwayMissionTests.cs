using PrilaVan;
using UnityEngine;
using Xunit;

public class HallwayMissionTests
{
    [Fact]
    public void TheHallwayMissionOpensTheHallwayWithItsTutorialAndEndsWhenEveryGunmanFalls()
    {
        bool killed = false;
        System.Action onKilled = () => killed = true;
        Mission2_2.PlayerKilled5Cop += onKilled;
        StoryChainTests.StartAt("SubMissionMission2_2");
        Engine.Run(3f);
        var hallway = GameObject.Find("Hallway").GetComponent<HallwayMission>();
        Assert.NotNull(Object.FindObjectOfType<Mission2_2>());
        Assert.Equal("HallwayEnemy00Model", Object.FindObjectOfType<TargeterController>().target.transform.parent.name);

        foreach (NewCoverLine line in hallway.Lines)
        {
            foreach (EnemyHallway gunman in line.EnemiesInLine)
            {
                gunman.selfHealther.SetDamage(200, true, null);
            }
            Engine.Run(1.5f);
        }
        Engine.Run(2f);
        Mission2_2.PlayerKilled5Cop -= onKilled;

        Assert.True(killed);
        Assert.Null(Object.FindObjectOfType<Mission2_2>());
        Assert.Equal(5, ControllerMiscPolice.I.MaxStar);
    }
}
