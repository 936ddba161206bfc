// Part K of the city, the story mission in the hallway (Mission2_2): a look down the hallway
// switches it on with its gunmen, then each gunman must fall; the shoot-out tutorial marks them.
using PrilaVan;
using UnityEngine;

public static partial class Scenes
{
    static SubMission KillCops()
    {
        var hallway = GameObject.Find("HallwayScene").transform.Find("Hallway").gameObject;
        var mission = hallway.GetComponent<HallwayMission>();
        var sub = SubMission<Mission2_2>(mission.StartPoint.transform.position);
        sub.Before = CutScene(sub.gameObject, "HallwayCutScene", mission.StartPoint.transform);
        OnEnd(sub.Before, () =>
        {
            hallway.SetActive(true);
            mission.ActivateMobsAndLines();
        });
        foreach (NewCoverLine line in mission.Lines)
        {
            foreach (EnemyHallway gunman in line.EnemiesInLine)
            {
                var step = Waypoint<Trigger>(sub.Mission, "Kill" + gunman.name, gunman.transform.position);
                step.m_Condition.Target = gunman.gameObject;
                step.m_Condition.Script = typeof(EnemyHallway).FullName;
                step.m_Condition.Event = "IsDead";
            }
        }
        return sub;
    }
}
