// The story missions: the van heist (HiJackMissionPrototype) with its cut-scene at the port, the
// crane at the port (CraneMission), and the scene hooks of the story's cut-scenes.
using System.Collections.Generic;
using PrilaVan;
using UnityEngine;
using UnityEngine.Events;

public static partial class Scenes
{
    // The van heist: reach Zed, buy a mask in the clothes shop, intercept the vans (locked and
    // immortal until their three guards are dead), steal the first van with three stars on, shake
    // off the police and drive it to the port; then the port cut-scene (HiJackCutScene).
    static SubMission Heist()
    {
        var sub = SubMission<HiJackMissionPrototype>(new Vector3(60f, 0f, -60f));
        var heist = (HiJackMissionPrototype)sub.Mission;
        Set(heist, "m_Zed", Zed(heist, new Vector3(64f, 0f, -60f)));

        var zed = Waypoint<Destination>(heist, "HeistZed", new Vector3(64f, 0f, -60f));
        Set(zed, "m_Radius", 3f);
        zed.m_OnActivation.AddListener(() => Live<HiJackMissionPrototype>().OnActivation_GoToZed());
        var mask = Waypoint<Trigger>(heist, "MaskBought", new Vector3(64f, 0f, -60f));
        Condition(mask, heist, "CheckBuyCloth");
        mask.m_OnActivation.AddListener(() => Live<HiJackMissionPrototype>().OnActivation_ClothShop());
        var intercept = Waypoint<Destination>(heist, "InterceptVans", new Vector3(100f, 0f, -60f));
        Set(intercept, "m_Radius", 4f);
        Condition(intercept, heist, "Condition_ZedNeedInVeh");
        intercept.m_OnActivation.AddListener(() => Live<HiJackMissionPrototype>().OnActivation_GoToFire());
        var block = Waypoint<Destination>(heist, "BlockRoad", new Vector3(120f, 0f, -60f));
        Set(block, "m_Radius", 4f);
        block.m_OnActivation.AddListener(() => Live<HiJackMissionPrototype>().OnActivation_BlockRoad());

        // The vans come when the mask is on; the first one is the step to steal.
        var van = Waypoint<GetIn>(heist, "Van1", new Vector3(126f, 0f, -60f));
        van.gameObject.SetActive(false);
        Set(van, "m_ImportantTask", true);
        Set(van.gameObject.AddComponent<PrefabSpawnerForGetin>(), "m_Prefab", Resources.Load<GameObject>("Vehicles/Cars/Game/7"));
        van.m_OnActivation.AddListener(() => Live<HiJackMissionPrototype>().OnActivation_GetIn());
        var van2 = Child("Van2", heist.gameObject);
        van2.SetActive(false);
        van2.transform.position = new Vector3(126f, 0f, -68f);
        var van2Step = van2.AddComponent<GetIn>();
        van2Step.m_Condition = new FuncEvent();
        van2Step.m_ConditionFailed = new FuncEvent();
        Set(van2.AddComponent<PrefabSpawnerForGetin>(), "m_Prefab", Resources.Load<GameObject>("Vehicles/Cars/Game/7"));
        Set(heist, "Car1", van.GetComponent<PrefabSpawnerForGetin>());
        Set(heist, "Car2", van2.GetComponent<PrefabSpawnerForGetin>());
        Set(heist, "koooostyyyyl", new[] { van.gameObject, van2 });

        var guards = new CharacterInfo[3];
        for (int i = 0; i < guards.Length; i++)
        {
            guards[i] = Object.Instantiate(Resources.Load<GameObject>("NPC/Townsperson"), new Vector3(124f + i, 0f, -64f), Quaternion.identity).GetComponent<CharacterInfo>();
            guards[i].name = "VanGuard" + i;
            guards[i].transform.SetParent(heist.transform, true);
            guards[i].gameObject.SetActive(false);
        }
        Set(heist, "Security", guards);

        var noStars = Waypoint<Trigger>(heist, "ShakeThePolice", new Vector3(126f, 0f, -60f));
        Condition(noStars, heist, "CheckStars");
        noStars.m_OnActivation.AddListener(() => Live<HiJackMissionPrototype>().OnActivation_ClearStars());
        var port = Waypoint<Destination>(heist, "Port", new Vector3(200f, 0f, -100f));
        Set(port, "m_Radius", 5f);
        Condition(port, heist, "Condition_EndTarget");
        port.m_OnActivation.AddListener(() => Live<HiJackMissionPrototype>().OnActivation_EndTarget());
        var portZone = Child("PortZone", heist.gameObject);
        portZone.transform.position = port.transform.position;
        Set(heist, "m_ForAnalyticsPort", portZone.AddComponent<TriggerZone>());

        // At the port: Zed speaks and the port's crane 2 stands aside while the
        // camera looks on; then the player stands by the crane and a crane car waits there.
        sub.After = CutScene(sub.gameObject, "HiJackCutScene", port.transform);
        var hook = sub.After.gameObject.AddComponent<HiJackCutScene>();
        var stand = Child("CranePlayerPosition", sub.After.gameObject).transform;
        stand.position = new Vector3(220f, 0f, -110f);
        Set(hook, "playerPos", stand);
        var craneCar = Child("CraneCarSpawner", sub.After.gameObject);
        craneCar.transform.position = new Vector3(222f, 0f, -110f);
        Set(craneCar.AddComponent<SpawnerForWaypoint>(), "m_Prefab", Resources.Load<GameObject>("Vehicles/Cars/Game/7"));
        Set(hook, "car", craneCar.GetComponent<SpawnerForWaypoint>());
        OnEnd(sub.After, () =>
        {
            Live<HiJackCutScene>().GiveMeDialog();
            Live<HiJackCutScene>().GlobalMissionComplete();
        });
        PortCranes();
        return sub;
    }

    // The crane at the port (CraneMission): its magnet picks up the two containers in turn, and
    // each is carried into its drop zone.
    static SubMission Crane()
    {
        var sub = SubMission<CraneMission>(new Vector3(220f, 0f, -110f));
        var mission = (CraneMission)sub.Mission;
        var crane = Child("MissionCrane", mission.gameObject).AddComponent<PickingCrane>();
        crane.transform.position = new Vector3(230f, 0f, -120f);
        crane.Arrow = Child("CraneArrow", crane.gameObject).transform;
        crane.Arrow.localPosition = new Vector3(0f, 20f, 0f);
        crane.Magnet = Child("CraneMagnet", crane.Arrow.gameObject).transform;
        crane.Magnet.localPosition = new Vector3(0f, -2f, 10f);
        crane.Magnet.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Set(mission, "m_Crane", crane.Magnet.gameObject.AddComponent<MyCrane>());
        for (int i = 1; i <= 2; i++)
        {
            var container = Child("Container" + i, mission.gameObject);
            container.tag = "Box";
            container.transform.position = new Vector3(230f + 5f * i, 0f, -130f);
            container.AddComponent<Rigidbody>();
            container.AddComponent<BoxCollider>();
            Set(mission, "m_Container" + i, container.transform);
            var take = Waypoint<TakeCargo>(mission, "TakeContainer" + i, container.transform.position);
            Set(take, "m_Target", container.transform);
            Condition(take, mission, "Container" + i + "Capture");
            var deliver = Waypoint<DeliverCargo>(mission, "DeliverContainer" + i, new Vector3(240f + 5f * i, 0f, -100f));
            Set(deliver, "m_Radius", 3f);
            var zone = Child("DropZone" + i, mission.gameObject);
            zone.transform.position = deliver.transform.position;
            zone.SetActive(false);
            Set(mission, "Trigger" + i, zone);
            deliver.m_OnActivation.AddListener(i == 1 ? (UnityAction)(() => Live<CraneMission>().Drop1()) : () => Live<CraneMission>().Drop2());
        }
        PortCranes();
        return sub;
    }

    // A link of the story that is only a cut-scene, with its scene hook on the cut-scene.
    static T CutSceneLink<T>(Vector3 view) where T : MonoBehaviour
    {
        var sub = new GameObject("SubMission" + typeof(T).Name).AddComponent<SubMission>();
        sub.MissionRespawnPoint = Child("RespawnPoint", sub.gameObject).transform;
        sub.MissionRespawnPoint.position = view;
        var target = Child("CutSceneTarget", sub.gameObject).transform;
        target.position = view;
        sub.Before = CutScene(sub.gameObject, typeof(T).Name, target);
        return sub.Before.gameObject.AddComponent<T>();
    }

    static Transform Place(Component hook, string name, Vector3 position)
    {
        var place = Child(name, hook.gameObject).transform;
        place.position = position;
        return place;
    }

    static SubMission Link(Component hook)
    {
        return Prefab(hook.transform.parent.GetComponent<SubMission>());
    }

    static SpawnerForWaypoint CutSceneSpawner(Component hook, string name, GameObject prefab, Vector3 position)
    {
        var spawner = Place(hook, name, position).gameObject.AddComponent<SpawnerForWaypoint>();
        Set(spawner, "m_Prefab", prefab);
        return spawner;
    }

    // Before the escape: the player stands by the getaway car with three stars pinned.
    static SubMission CutSceneBeforeEscape()
    {
        var hook = CutSceneLink<CutScene1_1>(new Vector3(30f, 0f, -30f));
        Set(hook, "m_PlayerPosition", Place(hook, "PlayerPosition", new Vector3(31f, 0f, -31f)));
        OnEnd(hook.GetComponent<CameraEffectCutScene>(), () => Live<CutScene1_1>().End());
        return Link(hook);
    }

    // After the escape: the police chase the truck with no traffic about, their sirens wail.
    static SubMission PoliceChaseCutScene()
    {
        var hook = CutSceneLink<CutScene1_2>(new Vector3(0f, 0f, -100f));
        Set(hook, "m_PlayerPosition", Place(hook, "PlayerPosition", new Vector3(0f, 0f, -95f)));
        Set(hook, "m_Truck", CutSceneSpawner(hook, "ChaseTruck", Resources.Load<GameObject>("Vehicles/Cars/Game/7"), new Vector3(0f, 0f, -100f)));
        Set(hook, "m_Police1", CutSceneSpawner(hook, "ChasePolice1", Resources.Load<GameObject>("Vehicles/Cars/PoliceCar"), new Vector3(0f, 0f, -120f)));
        Set(hook, "m_Police2", CutSceneSpawner(hook, "ChasePolice2", Resources.Load<GameObject>("Vehicles/Cars/PoliceCar"), new Vector3(4f, 0f, -120f)));
        // Zed made a prefab before he wakes (under an inactive holder). His shooting pins him to
        // the seat he sits in; standing by the truck, he holds his fire.
        var holder = new GameObject("ZedShootingCops");
        holder.SetActive(false);
        var zed = Object.Instantiate(Resources.Load<GameObject>("NPC/Townsperson"), holder.transform);
        zed.name = "Zed";
        zed.AddComponent<ZedShootCops>().enabled = false;
        Resources.Register("NPC/ZedShootingCops", zed);
        Set(hook, "m_Zed", CutSceneSpawner(hook, "ChaseZed", zed, new Vector3(2f, 0f, -100f)));
        foreach (string sound in new[] { "Explosion", "Alarm", "Alarm2" })
        {
            Set(hook, sound, Child(sound, hook.gameObject).AddComponent<AudioSource>());
        }
        OnEnd(hook.GetComponent<CameraEffectCutScene>(), () => Live<CutScene1_2>().OnEnd());
        return Link(hook);
    }

    // Before Tommy's car: the streets by the garage are emptied and Zed speaks.
    static SubMission TommyCutScene()
    {
        var hook = CutSceneLink<SceneForMission2>(new Vector3(-40f, 0f, 23f));
        Set(hook, "PlayerPosition", Place(hook, "PlayerPosition", new Vector3(-38f, 0f, 20f)));
        Set(hook, "TommyPosition", Place(hook, "TommyPosition", new Vector3(-40f, 0f, 25f)));
        OnEnd(hook.GetComponent<CameraEffectCutScene>(), () => Live<SceneForMission2>().Dialog1());
        return Link(hook);
    }

    // After the chase: Zed walks off, the streets are emptied and the player stands on foot by
    // the hideout; then the traffic comes back and mission 1 is complete.
    static SubMission ZedWalksOffCutScene()
    {
        var hook = CutSceneLink<CutScene1_3>(new Vector3(10f, 0f, -110f));
        Set(hook, "m_PlayerPos", Place(hook, "PlayerPosition", new Vector3(12f, 0f, -110f)));
        Set(hook, "m_ZTarget", Place(hook, "ZedTarget", new Vector3(10f, 0f, -130f)));
        Set(hook, "m_Z", Actor(hook, "Zed", new Vector3(10f, 0f, -112f)));
        OnEnd(hook.GetComponent<CameraEffectCutScene>(), () => Live<CutScene1_3>().End());
        return Link(hook);
    }

    // Zed settles with Tommy: he takes aim at him with the player, the screen goes black for a
    // moment, three shots, and the two leave.
    static SubMission KillTommyCutScene()
    {
        var hook = CutSceneLink<SceneForMission2_5>(new Vector3(-40f, 0f, 28f));
        Set(hook, "PlayerPosition", Place(hook, "PlayerPosition", new Vector3(-38f, 0f, 24f)));
        Set(hook, "Z", Actor(hook, "Zed", new Vector3(-42f, 0f, 24f)));
        Set(hook, "Tommy", Actor(hook, "Tommy", new Vector3(-40f, 0f, 28f)));
        var blood = Child("BloodTommy", hook.gameObject);
        blood.SetActive(false);
        Set(hook, "BloodTommy", blood);
        var extras = Child("Extras", hook.gameObject);
        extras.SetActive(false);
        Set(hook, "Rasxodimc9", extras);
        Set(hook, "shotAudio", new AudioClip());
        var cutScene = hook.GetComponent<CameraEffectCutScene>();
        OnEnd(cutScene, () =>
        {
            Live<SceneForMission2_5>().AimToTommy();
            Live<SceneForMission2_5>().ShowBlackScreen();
        });
        CutSceneStep(cutScene, 2f, () =>
        {
            Live<SceneForMission2_5>().HideBlackScreen();
            Live<SceneForMission2_5>().Dialog2();
            Live<SceneForMission2_5>().KillTommy();
        });
        CutSceneStep(cutScene, 2f, () =>
        {
            Live<SceneForMission2_5>().Dialog3();
            Live<SceneForMission2_5>().GoAway();
        });
        return Link(hook);
    }

    // A townsperson who plays a part in a cut-scene, waiting inside it until it plays.
    static CharacterInfo Actor(Component hook, string name, Vector3 position)
    {
        var actor = Object.Instantiate(Resources.Load<GameObject>("NPC/Townsperson"), position, Quaternion.identity);
        actor.name = name;
        actor.transform.SetParent(hook.transform, true);
        return actor.GetComponent<CharacterInfo>();
    }

    // At the storage: the player and Zed are armed with rifles and the player is taken onto the
    // roof.
    static SubMission StorageCutScene()
    {
        var hook = CutSceneLink<CutScene5_1>(new Vector3(-20f, 0f, -80f));
        Set(hook, "PlayerPosition", Place(hook, "PlayerPosition", new Vector3(-22f, 0f, -80f)));
        Set(hook, "m_Zed", CutSceneSpawner(hook, "StorageZed", Resources.Load<GameObject>("NPC/Townsperson"), new Vector3(-18f, 0f, -80f)));
        var teleporter = hook.gameObject.AddComponent<CutSceneStoargeTeleporter>();
        Set(teleporter, "Target", Place(hook, "StorageRoof", new Vector3(-20f, 20f, -85f)));
        OnEnd(hook.GetComponent<CameraEffectCutScene>(), () =>
        {
            Live<CutScene5_1>().PrepareGun();
            Live<CutSceneStoargeTeleporter>().Teleport();
            Live<CutSceneStoargeTeleporter>().GetOnRoof();
        });
        return Link(hook);
    }

    // After the crane: the scope is put away, the player watches from one place and ends in
    // another, and mission 4 is complete.
    static SubMission CoolCutScene()
    {
        var hook = CutSceneLink<Mission3CoolCutScene>(new Vector3(0f, 0f, 100f));
        Set(hook, "Target", Place(hook, "Target", new Vector3(0f, 0f, 95f)));
        Set(hook, "Target2", Place(hook, "Target2", new Vector3(0f, 0f, 110f)));
        OnEnd(hook.GetComponent<CameraEffectCutScene>(), () =>
        {
            Live<Mission3CoolCutScene>().EndTeleport();
            Live<Mission3CoolCutScene>().Complete();
        });
        return Link(hook);
    }

    // The cops, standing by, take aim at the player, the screen clears, and Zed's bot is let go.
    static SubMission CopsAimCutScene()
    {
        var hook = CutSceneLink<Mission4_CutScene>(new Vector3(0f, 0f, 130f));
        var cops = new SimplePrefabSpawner[2];
        for (int i = 0; i < cops.Length; i++)
        {
            cops[i] = Place(hook.transform.parent, "AimingCop" + i, new Vector3(3f * i, 0f, 135f)).gameObject.AddComponent<SimplePrefabSpawner>();
            Set(cops[i], "m_Prefab", Resources.Load<GameObject>("NPC/Cop"));
        }
        Set(hook, "m_Cops", cops);
        var zed = Object.Instantiate(Resources.Load<GameObject>("NPC/Townsperson"), new Vector3(2f, 0f, 128f), Quaternion.identity);
        zed.name = "Zed";
        zed.transform.SetParent(hook.transform.parent, true);
        var bot = zed.AddComponent<IBotMission>();
        bot.enabled = false;
        Set(bot, "m_Character", zed.GetComponent<CharacterInfo>());
        Set(bot, "m_Tasks", new List<SimpleWaypoint>());
        Set(hook, "m_Zed", zed.transform);
        Set(hook, "m_ZedIBot", bot);
        var points = ControlPoints(hook.GetComponent<CameraEffectCutScene>());
        points[0].OnEnd.AddListener(() =>
        {
            Live<Mission4_CutScene>().PoliceAim();
            Live<Mission4_CutScene>().SetOffBlackScreen();
        });
        points.Add(new CameraControlPoint { Name = "ZedGo", Position = points[0].Position, Target = points[0].Target, Commit = 2f, Precisely = true, OnEnd = new UnityEvent() });
        OnEnd(hook.GetComponent<CameraEffectCutScene>(), () =>
        {
            Live<Mission4_CutScene>().GoZedGo();
            Live<Mission4_CutScene>().TheEnd();
        });
        return Link(hook);
    }

    // The port's standing cranes, which the missions and the tutorial switch off by number.
    static void PortCranes()
    {
        if (Object.FindObjectOfType<CranesEnvironment>() != null)
        {
            return;
        }
        var port = new GameObject("CranesEnvironment");
        var cranes = new GameObject[3];
        for (int i = 0; i < cranes.Length; i++)
        {
            cranes[i] = Child("PortCrane" + i, port);
            cranes[i].transform.position = new Vector3(210f + 10f * i, 0f, -120f);
        }
        Set(port.AddComponent<CranesEnvironment>(), "m_Cranes", cranes);
    }

    static List<CameraControlPoint> ControlPoints(CameraEffectCutScene cutScene)
    {
        return (List<CameraControlPoint>)typeof(CameraEffectCutScene).GetField("m_ControlPoints", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cutScene);
    }

    static void OnEnd(CameraEffectCutScene cutScene, UnityAction action)
    {
        var points = ControlPoints(cutScene);
        points[points.Count - 1].OnEnd.AddListener(action);
    }
}
