// The story mission in the hallway (Mission2_2): a look down the hallway
// takes the player to its start and switches it on with its gunmen, then each gunman must fall;
// the shoot-out tutorial marks them. A last look takes the player back to the street.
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
        Set(sub.Before.gameObject.AddComponent<SceneForMission2_2>(), "PlayerPosition", mission.StartPoint.transform);
        OnEnd(sub.Before, () =>
        {
            Live<SceneForMission2_2>().Dialog1();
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
        var street = Place(sub, "StreetPosition", new Vector3(-30f, 0f, -150f));
        sub.After = CutScene(sub.gameObject, "HallwayExitCutScene", street);
        Set(sub.After.gameObject.AddComponent<SceneForMission2_3>(), "PlayerPosition", street);
        OnEnd(sub.After, () => Live<SceneForMission2_3>().Dialog1());
        return sub;
    }
}
