// Part K of the city: the van heist (HiJackMissionPrototype) with its cut-scene at the port, the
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

    static void OnEnd(CameraEffectCutScene cutScene, UnityAction action)
    {
        var points = (List<CameraControlPoint>)typeof(CameraEffectCutScene).GetField("m_ControlPoints", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cutScene);
        points[points.Count - 1].OnEnd.AddListener(action);
    }
}
