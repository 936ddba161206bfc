// The story missions. The mission controller, the dialog panel, the tooltip,
// the checkpoint arrows, the cut-scene camera, the analytics of the story, and the story chain
// with its sub-missions (prefabs under Missions/Story/) and their waypoint steps.
using System.Collections.Generic;
using PrilaVan;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void CityStoryMissions()
    {
        GameObject canvas = GameObject.Find("Canvas");

        // The mission controller and the checkpoint arrows are shared with the side missions,
        // whichever builds them first.
        var keeper = GameObject.Find("MiniKostilMissionController") ?? new GameObject("MiniKostilMissionController");
        if (keeper.GetComponent<MiniKostilMissionController>() == null)
        {
            keeper.AddComponent<MiniKostilMissionController>().MissionUI = Object.FindObjectOfType<ControllerMissionUI>();
        }
        new GameObject("M5_Analytic").AddComponent<M5_Analytic>();
        new GameObject("WreckedVehiclesController").AddComponent<WreckedVehiclesController>();

        var dialog = Child("StoryDialogViewer", canvas);
        var dialogPanel = Child("StoryDialogPanel", dialog);
        var viewer = dialog.AddComponent<DialogViewer>();
        Set(viewer, "Panel", dialogPanel);
        Set(viewer, "NameText", Child("StoryDialogName", dialogPanel).AddComponent<Text>());
        Set(viewer, "DialogText", Child("StoryDialogText", dialogPanel).AddComponent<Text>());
        Child("StoryDialogNext", dialogPanel).AddComponent<Button>().onClick.AddListener(viewer.Next);

        var tooltip = Child("MissionTooltip", canvas);
        tooltip.AddComponent<Text>();
        tooltip.AddComponent<MissionTooltip>();

        if (Object.FindObjectOfType<CheckPointArrow>() == null)
        {
            var arrow = new GameObject("CheckPointArrow");
            arrow.AddComponent<RectTransform>();
            Resources.Register("UI/CheckPointArrow", arrow);
            var arrows = Child("CheckPointArrows", canvas);
            Set(arrows.AddComponent<MiniPullCheckArrow>(), "ParentArrows", arrows.AddComponent<RectTransform>());
            var checkPoints = arrows.AddComponent<CheckPointArrow>();
            Set(checkPoints, "pool", arrows.GetComponent<MiniPullCheckArrow>());
            Set(checkPoints, "cam", Camera.main);
        }

        var cutSceneCamera = new GameObject("CutSceneCamera");
        cutSceneCamera.AddComponent<Camera>();
        cutSceneCamera.AddComponent<CutSceneCamera>();

        StoryChain();
    }

    // The story chain: buy a sniper rifle in the gun shop (GetRiffleMission), get on the roof
    // (GoToHouseMission), then, after a cut-scene over the
    // meeting place, meet Zed and go to the hideout (Mission1_3).
    static void StoryChain()
    {
        var chain = new GameObject("StoryMission");
        chain.SetActive(false);
        var spawner = chain.AddComponent<WholeMissionControllerSpawner>();

        var meet = SubMission<Mission1_3>(new Vector3(40f, 0f, 30f));
        var meetPoint = Waypoint<Destination>(meet.Mission, "MeetZed", new Vector3(20f, 0f, 0f));
        Set(meetPoint, "m_Radius", 3f);
        meet.Before = CutScene(meet.gameObject, "MeetZedCutScene", meetPoint.transform);
        Set(Waypoint<Destination>(meet.Mission, "Hideout", new Vector3(20f, 0f, 30f)), "m_Radius", 3f);

        var house = SubMission<GoToHouseMission>(new Vector3(40f, 0f, 20f));
        var goToHouse = (GoToHouseMission)house.Mission;
        var portal = Waypoint<Destination>(goToHouse, "RoofPortal", new Vector3(40f, 0f, 30f));
        Set(portal, "m_Radius", 3f);
        portal.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Set(goToHouse, "gotoInTrigger", portal.gameObject.AddComponent<TriggerZone>());
        var roof = Waypoint<Trigger>(goToHouse, "OnRoof", new Vector3(40f, 20f, 30f));
        roof.m_Condition.Target = goToHouse.gameObject;
        roof.m_Condition.Script = typeof(GoToHouseMission).FullName;
        roof.m_Condition.Event = "CheckGotoInTrigger";
        Set(goToHouse, "targetTeleport", roof.transform);
        Set(goToHouse, "looooooooook", Child("RoofView", house.gameObject).transform);

        var rifle = SubMission<GetRiffleMission>(new Vector3(10f, 0f, 10f));
        var shop = Waypoint<Destination>(rifle.Mission, "GunShop", new Vector3(40f, 0f, 20f));
        Set(shop, "m_Radius", 3f);
        // Reaching the shop opens its sniper rifles, which are locked until then.
        shop.m_OnActivation.AddListener(() => WeaponShopEnabler.I.SetAvailableCategory(WeaponsSubTypes.SNIPER));
        var bought = Waypoint<Trigger>(rifle.Mission, "SniperRifleBought", new Vector3(40f, 0f, 20f));
        bought.m_Condition.Target = rifle.Mission.gameObject;
        bought.m_Condition.Script = typeof(GetRiffleMission).FullName;
        bought.m_Condition.Event = "CheckBuyWeapon";

        var subs = new List<SubMission> { Prefab(rifle), Prefab(house), Prefab(meet), CutSceneBeforeEscape(), Prefab(Escape()), PoliceChaseCutScene(), ZedWalksOffCutScene(), Prefab(BuyRifle()), TommyCutScene(), Prefab(KillCops()), KillTommyCutScene(), Prefab(TommysCar()), Prefab(Storage()), StorageCutScene(), Prefab(GetTruck()), Prefab(DefendZed()), Prefab(Electro()), Prefab(Heist()), Prefab(Crane()), CoolCutScene(), CopsAimCutScene() };
        // The story mission of each link, as the COMPLETE_MISSION that ends it names it: Zed's
        // walk-off ends mission 1, Tommy's car mission 2, the heist and the crane mission 3.
        int[] ids = { 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 4, 4 };
        for (int i = 0; i < ids.Length; i++)
        {
            subs[i].MissionID = ids[i];
        }
        Set(spawner, "m_SubMissions", subs);
        chain.SetActive(!StaticData.PD.CompletedMissions.ContainsKey(4));
    }

    // Tommy's car to the garage (Mission2_3): get in the car waiting by the respawn point, drive
    // it to the garage gate, which puts it in the garage.
    static SubMission TommysCar()
    {
        var sub = SubMission<Mission2_3>(new Vector3(-40f, 0f, 20f));
        var carSpawner = Spawner(sub.Mission, "TommyCarSpawner", "Vehicles/Cars/Game/7", new Vector3(-40f, 0f, 23f));
        Set(sub.Mission, "m_TommyCar", carSpawner);
        var getIn = Waypoint<GetInWithSpawner>(sub.Mission, "TommyCar", carSpawner.transform.position);
        Set(getIn, "m_Spawner", carSpawner);
        getIn.m_OnActivation.AddListener(() => Live<Mission2_3>().SeatCarTommy());
        var gate = Waypoint<Destination>(sub.Mission, "GarageGate", new Vector3(-60f, 0f, 35f));
        Set(gate, "m_Radius", 4f);
        gate.m_OnActivation.AddListener(() => Live<Mission2_3>().SetInGarage());
        Condition(Waypoint<Trigger>(sub.Mission, "CarInGarage", gate.transform.position), sub.Mission, "IsDovezTachky");
        return sub;
    }

    // The escape from the police (Mission1_1): four stars and a police car on the getaway car's
    // tail; after PokatyshkyInSec seconds it is enough.
    static SubMission Escape()
    {
        var sub = SubMission<Mission1_1>(new Vector3(30f, 0f, -30f));
        Set(sub.Mission, "m_Zed", Zed(sub.Mission, new Vector3(32f, 0f, -30f)));
        var car = Spawner(sub.Mission, "GetawayCarSpawner", "Vehicles/Cars/Game/7", new Vector3(30f, 0f, -34f));
        Set(sub.Mission, "m_CarSpawner", car);
        Set(sub.Mission, "m_Police", new IObjectForWaypoint[] { Spawner(sub.Mission, "PoliceCarSpawner", "Vehicles/Cars/PoliceCar", new Vector3(30f, 0f, -60f)) });
        Set(sub.Mission, "PokatyshkyInSec", 20f);
        var enough = Child("Enough", sub.Mission.gameObject).AddComponent<SwitchTrigger>();
        Set(sub.Mission, "Enough", enough);
        var escaped = Waypoint<Trigger>(sub.Mission, "Escaped", car.transform.position);
        escaped.m_Condition.Target = enough.gameObject;
        escaped.m_Condition.Script = typeof(SwitchTrigger).FullName;
        escaped.m_Condition.Event = "IsActive";
        return sub;
    }

    static CharacterInfo Zed(IMission mission, Vector3 position)
    {
        var zed = Object.Instantiate(Resources.Load<GameObject>("NPC/Townsperson"), position, Quaternion.identity);
        zed.name = "Zed";
        zed.transform.SetParent(mission.transform, true);
        return zed.GetComponent<CharacterInfo>();
    }

    static SpawnerForWaypoint Spawner(IMission mission, string name, string prefab, Vector3 position)
    {
        var go = Child(name, mission.gameObject);
        go.transform.position = position;
        var spawner = go.AddComponent<SpawnerForWaypoint>();
        Set(spawner, "m_Prefab", Resources.Load<GameObject>(prefab));
        return spawner;
    }

    // The drive to the storage (GoToStorageKostyl): get in the truck with Zed, who can't die on
    // the way, and take it to the Martinas factory.
    static SubMission Storage()
    {
        var sub = SubMission<GoToStorageKostyl>(new Vector3(-20f, 0f, -20f));
        Set(sub.Mission, "m_Zed", Zed(sub.Mission, new Vector3(-18f, 0f, -20f)));
        var truck = Waypoint<GetIn>(sub.Mission, "Truck", new Vector3(-20f, 0f, -24f));
        Set(truck.gameObject.AddComponent<PrefabSpawnerForGetin>(), "m_Prefab", Resources.Load<GameObject>("Vehicles/Cars/Game/7"));
        Set(sub.Mission, "Car1", truck.GetComponent<PrefabSpawnerForGetin>());
        truck.m_OnActivation.AddListener(() => Live<GoToStorageKostyl>().PlayerSeatInTruck());
        var storage = Waypoint<Destination>(sub.Mission, "Storage", new Vector3(-20f, 0f, -80f));
        Set(storage, "m_Radius", 4f);
        Condition(storage, sub.Mission, "IsThisTrueCargo");
        storage.m_OnActivation.AddListener(() => Live<GoToStorageKostyl>().Storage_OnActivation());
        return sub;
    }

    // The running copy of a mission: a listener added here is not carried into the copy, as a
    // scene's listener would be.
    static T Live<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    static void Condition(SimpleWaypoint waypoint, IMission mission, string method)
    {
        waypoint.m_Condition.Target = mission.gameObject;
        waypoint.m_Condition.Script = mission.GetType().FullName;
        waypoint.m_Condition.Event = method;
    }

    // A sub-mission with its respawn point and its mission, which waits inactive for its turn.
    static SubMission SubMission<T>(Vector3 respawn) where T : IMission
    {
        var sub = new GameObject("SubMission" + typeof(T).Name).AddComponent<SubMission>();
        sub.MissionRespawnPoint = Child("RespawnPoint", sub.gameObject).transform;
        sub.MissionRespawnPoint.position = respawn;
        var mission = Child(typeof(T).Name, sub.gameObject);
        mission.SetActive(false);
        sub.Mission = mission.AddComponent<T>();
        return sub;
    }

    static SubMission Prefab(SubMission sub)
    {
        Resources.Register("Missions/Story/" + sub.name, sub.gameObject);
        return sub;
    }

    // A step of the mission, checked every half second.
    static T Waypoint<T>(IMission mission, string name, Vector3 position) where T : SimpleWaypoint
    {
        var waypoint = NewWaypoint<T>(mission.gameObject, name, position);
        AddTask(mission, typeof(IMission), waypoint);
        return waypoint;
    }

    // The step goes at the end of the owner's m_Tasks list (declared on the given type).
    static void AddTask(object owner, System.Type declaring, SimpleWaypoint step)
    {
        var tasks = (List<SimpleWaypoint>)declaring.GetField("m_Tasks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
        if (tasks == null)
        {
            tasks = new List<SimpleWaypoint>();
            Set(owner, "m_Tasks", tasks);
        }
        tasks.Add(step);
    }

    // A waypoint with no condition, checked every half second.
    static T NewWaypoint<T>(GameObject parent, string name, Vector3 position) where T : SimpleWaypoint
    {
        var step = Child(name, parent);
        step.transform.position = position;
        var waypoint = step.AddComponent<T>();
        waypoint.m_Condition = new FuncEvent();
        waypoint.m_ConditionFailed = new FuncEvent();
        waypoint.m_OnActivation = new UnityEvent();
        waypoint.m_OnDeactivation = new UnityEvent();
        Set(waypoint, "m_Timer", 0.5f);
        return waypoint;
    }

    // A cut-scene that looks at the target from above for two seconds.
    static CameraEffectCutScene CutScene(GameObject parent, string name, Transform target)
    {
        var go = Child(name, parent);
        go.SetActive(false);
        var view = Child("View", go).transform;
        view.position = target.position + new Vector3(0f, 10f, -10f);
        var cutScene = go.AddComponent<CameraEffectCutScene>();
        Set(cutScene, "m_ControlPoints", new List<CameraControlPoint>
        {
            new CameraControlPoint { Name = "Look", Position = view, Target = target, Commit = 2f, Precisely = true, OnEnd = new UnityEvent() }
        });
        return cutScene;
    }
}
