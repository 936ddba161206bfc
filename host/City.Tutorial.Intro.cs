// The tutorial scene's intro, played before the tutorial mission of a new player. A chain
// of one link (WholeMissionController): the robbery cut-scene (TutCutscene1, its steps called at
// the ends of the cut-scene's points, as its animation events called them), the look around
// (TutGameScene1: the player turns the camera on the touch pad), then the cut-scene's part 2,
// which hands over to the old player and Zed, who follows the player. When the chain completes
// the tutorial mission starts. The bank, its door, the robbers, the cop and the props are plain
// objects at made-up places.
using System.Collections.Generic;
using PrilaVan;
using UnityEngine;
using UnityEngine.Events;

public static partial class Scenes
{
    static void TutorialIntro(GameObject tutorial)
    {
        GameObject canvas = GameObject.Find("Canvas");
        var scene = new GameObject("TutorialScene");
        Vector3 bank = new Vector3(-100f, 0f, 100f);

        var chain = Child("TutorialIntro", scene).AddComponent<WholeMissionController>();
        var sub = SubMission<TutGameScene1>(bank);
        sub.transform.SetParent(chain.transform);
        Transform view = Place(sub, "CutSceneTarget", bank);
        sub.Before = CutScene(sub.gameObject, "TutCutscene1", view);
        var tut = sub.Before.gameObject.AddComponent<TutCutscene1>();
        sub.After = CutScene(sub.gameObject, "TutCutScene1_part2", view);
        sub.After.gameObject.AddComponent<TutCutScene1_part2>();
        Set(chain, "m_SubMissions", new List<SubMission> { sub });
        chain.OnCompleteFullMission += done => tutorial.SetActive(true);

        // The bank's door, blown open and swinging wide; the props.
        Set(tut, "door", Place(scene.transform, "BankDoor", bank));
        Set(tut, "doorPositions", new[] { Mark(scene, "DoorClosed", bank, 0f), Mark(scene, "DoorBlown", bank, 30f), Mark(scene, "DoorOpen", bank, 100f) });
        Set(tut, "M16", Child("M16", scene));
        tut.Boom = Child("Boom", scene);
        tut.Boom.SetActive(false);
        tut.BoomAS = tut.Boom.AddComponent<AudioSource>();
        tut.Sirena = Child("Siren", scene).AddComponent<AudioSource>();
        tut.Sirena.enabled = false;
        tut.Cracks = Child("Cracks", scene);
        tut.Cracks.SetActive(false);
        tut.TvNoise = Child("TvNoise", scene).AddComponent<TV_NOISE>();
        tut.TvNoise.enabled = false;
        tut.SpriteForNotSupport = tut.TvNoise.gameObject.AddComponent<SpriteRenderer>();
        tut.SpriteForNotSupport.enabled = false;
        tut.Sumki = new[] { Child("Bag0", scene), Child("Bag1", scene) };
        tut.Sumki2 = new[] { Child("BagInHand0", scene), Child("BagInHand1", scene) };
        tut.Anim = new RuntimeAnimatorController { name = "Robber" };
        tut.MoneyAnim = new RuntimeAnimatorController { name = "RobberWithMoney" };
        // The recording frame over the robbery, put away for the look around.
        tut.Rec = Child("Rec", canvas);
        tut.GameObjectForActiveBetweenParts = new GameObject[0];

        // The robbers run from the bank to their marks by the van, the cop runs up; Zed and the
        // player wait there for their run in part 2.
        var actors = Child("TutCutSceneActors", scene);
        tut.FullDeactive = actors;
        tut.player = Actor(actors, "RobberPlayer", bank, Mark(actors, "PlayerStart", bank, 0f), Mark(actors, "PlayerByVan", bank + new Vector3(10f, 0f, -10f), 180f), Mark(actors, "PlayerPart2", bank + new Vector3(10f, 0f, -10f), 90f));
        tut.zed = Actor(actors, "RobberZed", bank + new Vector3(1f, 0f, 0f), Mark(actors, "ZedByVan", bank + new Vector3(12f, 0f, -10f), 180f), Mark(actors, "ZedPart2", bank + new Vector3(12f, 0f, -10f), 90f));
        tut.unit = Actor(actors, "RobberUnit", bank + new Vector3(-1f, 0f, 0f), Mark(actors, "UnitByVan", bank + new Vector3(8f, 0f, -10f), 180f));
        tut.cop = Actor(actors, "Cop", bank + new Vector3(-30f, 0f, -10f), Mark(actors, "CopAims", bank + new Vector3(-5f, 0f, -10f), 90f));
        Tasks(tut.player.AI, NewWaypoint<Destination>(actors, "PlayerRunsToVan", tut.player.Pos[1].position), Wait(tut, actors, "PlayerWaitsToRun", "WaitPlayerForRun"), NewWaypoint<Destination>(actors, "PlayerRunsOff", bank + new Vector3(30f, 0f, -30f)));
        Tasks(tut.zed.AI, NewWaypoint<Destination>(actors, "ZedRunsToVan", tut.zed.Pos[0].position), Wait(tut, actors, "ZedWaitsForFire", "WaitFireZed"), Wait(tut, actors, "ZedWaitsToRun", "WaitZedForRun"), NewWaypoint<Destination>(actors, "ZedRunsOff", bank + new Vector3(32f, 0f, -30f)));
        Tasks(tut.unit.AI, NewWaypoint<Destination>(actors, "UnitRunsToVan", tut.unit.Pos[0].position));
        Tasks(tut.cop.AI, NewWaypoint<Destination>(actors, "CopRunsUp", tut.cop.Pos[0].position));

        // After part 2 the old player and Zed take the robbers' places; Zed follows the player.
        tut.OldPlayer = Child("OldPlayer", scene);
        tut.OldZed = Child("OldZed", scene);
        tut.OldZed.SetActive(false);
        Character(tut.OldZed);
        tut.OldZed.AddComponent<ZedTutorialAI>().enabled = false;

        // The look around between the parts: its hint shows while the camera's turn is counted.
        var look = Child("LookTutorial", canvas);
        var hint = Child("LookHint", look);
        hint.SetActive(false);
        var handler = look.AddComponent<TutorialHandler>();
        handler.enabled = false;
        Set(handler, "m_Hint", hint);
        var game = (TutGameScene1)sub.Mission;
        game.Rec = tut.Rec;
        game.GameObjectForActiveBetweenParts = new GameObject[0];
        game.TH = handler;
        game.tut = tut;

        OnEnd(sub.Before, tut.Explosion);
        CutSceneStep(sub.Before, 1f, tut.AfterExplosion);
        CutSceneStep(sub.Before, 1f, tut.CameraFallEnd);
        CutSceneStep(sub.Before, 1f, tut.RunRobs);
        CutSceneStep(sub.Before, 2f, tut.ChangeCamera);
        CutSceneStep(sub.Before, 1f, tut.RunCop);
        CutSceneStep(sub.Before, 1f, tut.FireCop);
        CutSceneStep(sub.Before, 1f, tut.DieUnit);
        CutSceneStep(sub.Before, 1f, tut.DieCop);
        CutSceneStep(sub.Before, 1f, tut.EndPart1);
        OnEnd(sub.After, tut.RunZed);
        CutSceneStep(sub.After, 1f, tut.RunPlayer);
        CutSceneStep(sub.After, 1f, tut.EndPart2);
    }

    static Transform Mark(GameObject parent, string name, Vector3 position, float yaw)
    {
        Transform mark = Place(parent.transform, name, position);
        mark.rotation = Quaternion.Euler(0f, yaw, 0f);
        return mark;
    }

    // An actor of the cut-scene, off until his step, with his marks and his bot.
    static TutCutscene1.Node Actor(GameObject actors, string name, Vector3 position, params Transform[] marks)
    {
        GameObject actor = Child(name, actors);
        actor.transform.position = position;
        actor.SetActive(false);
        return new TutCutscene1.Node { Char = Character(actor), AI = actor.AddComponent<IBotMission>(), Pos = marks };
    }

    // The bot's tasks, in turn.
    static void Tasks(IBotMission bot, params SimpleWaypoint[] tasks)
    {
        Set(bot, "m_Character", bot.GetComponent<CharacterInfo>());
        Set(bot, "m_Tasks", new List<SimpleWaypoint>(tasks));
    }

    // A task that waits for the cut-scene's word.
    static Trigger Wait(TutCutscene1 tut, GameObject actors, string name, string predicate)
    {
        var wait = NewWaypoint<Trigger>(actors, name, actors.transform.position);
        wait.m_Condition.Target = tut.gameObject;
        wait.m_Condition.Script = typeof(TutCutscene1).FullName;
        wait.m_Condition.Event = predicate;
        return wait;
    }

    // One more point of the cut-scene, looking where its first looks, for seconds; its end calls
    // the step.
    static void CutSceneStep(CameraEffectCutScene cutScene, float seconds, UnityAction step)
    {
        var points = ControlPoints(cutScene);
        var point = new CameraControlPoint { Name = step.Method.Name, Position = points[0].Position, Target = points[0].Target, Commit = seconds, Precisely = true, OnEnd = new UnityEvent() };
        point.OnEnd.AddListener(step);
        points.Add(point);
    }
}
