// The story missions after the storage: the rifle bought on the way to Tommy
// (Mission2_1), the truck fetched with Zed (GetTruckMission), the sniper cover of Zed
// (DefendZedMission) and the electronics shop (ElectroMission).
using System.Collections.Generic;
using PrilaVan;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Reach Zed, buy a rifle in the gun shop (or hold 120 rounds of one), then go to Tommy.
    static SubMission BuyRifle()
    {
        var sub = SubMission<Mission2_1>(new Vector3(50f, 0f, 0f));
        Set(sub.Mission, "m_Zed", Zed(sub.Mission, new Vector3(55f, 0f, 0f)));
        var zed = Waypoint<Destination>(sub.Mission, "ReachZed", new Vector3(55f, 0f, 0f));
        Set(zed, "m_Radius", 3f);
        zed.m_OnActivation.AddListener(() => Live<Mission2_1>().PlayTooltipWithZ());
        GunShop(sub.Mission, "RifleShop", WeaponsSubTypes.RIFLE);
        var bought = Waypoint<Trigger>(sub.Mission, "RifleBought", new Vector3(40f, 0f, 20f));
        Condition(bought, sub.Mission, "ConditionBuyShotgun");
        bought.m_OnActivation.AddListener(() => Live<Mission2_1>().PlayTooltipWithZ2());
        Set(Waypoint<Destination>(sub.Mission, "Tommy", new Vector3(-40f, 0f, 20f)), "m_Radius", 3f);
        return sub;
    }

    // Fetch Zed, who can't die on the way, and take him to the truck.
    static SubMission GetTruck()
    {
        var sub = SubMission<GetTruckMission>(new Vector3(60f, 0f, -20f));
        Set(sub.Mission, "m_Zed", Zed(sub.Mission, new Vector3(60f, 0f, -50f)));
        var zed = Waypoint<Destination>(sub.Mission, "PickUpZed", new Vector3(60f, 0f, -50f));
        Set(zed, "m_Radius", 3f);
        zed.m_OnActivation.AddListener(() =>
        {
            Live<GetTruckMission>().GoToZed_OnActivation();
            Live<GetTruckMission>().ZedCarCheck(true);
        });
        var truck = Waypoint<Destination>(sub.Mission, "TruckPlace", new Vector3(90f, 0f, -50f));
        Set(truck, "m_Radius", 4f);
        Condition(truck, sub.Mission, "GetZed");
        truck.m_OnActivation.AddListener(() => Live<GetTruckMission>().DestroyZed());
        return sub;
    }

    // Cover Zed with the sniper rifle: the police are off, Zed is seen through the scope (his HP bar
    // shows), then Zed goes to the boxes and gets away; Zed's death fails it.
    static SubMission DefendZed()
    {
        if (OptimizeOnDistance.DisableRenderOnDistance.I == null)
        {
            new GameObject("DisableRenderOnDistance").AddComponent<OptimizeOnDistance.DisableRenderOnDistance>();
        }
        var sub = SubMission<DefendZedMission>(new Vector3(0f, 0f, -60f));
        var mission = sub.Mission;
        var zed = Zed(mission, new Vector3(0f, 0f, -30f));
        Set(mission, "originalZed", zed);
        var start = Child("ZedStartPoint", mission.gameObject).transform;
        start.position = new Vector3(0f, 0f, -30f);
        Set(mission, "zedStartPoint", start);
        var back = Child("TeleportBack", mission.gameObject).transform;
        back.position = new Vector3(0f, 0f, -65f);
        Set(mission, "tpBack", back);
        Set(mission, "m_NPCHPBar", NPCHPBarPrefab);
        var seen = Waypoint<Trigger>(mission, "SeeZed", start.position);
        Condition(seen, mission, "HaveISeenZed");
        seen.m_OnActivation.AddListener(() =>
        {
            Live<DefendZedMission>().SeeZed_OnActivation();
            Live<DefendZedMission>().ZedCanGoBoxesYay();
        });
        var atBoxes = Waypoint<Trigger>(mission, "ZedAtBoxes", new Vector3(10f, 0f, -30f));
        Condition(atBoxes, mission, "ZedInBoxes");
        atBoxes.m_OnActivation.AddListener(() => Live<DefendZedMission>().ZedCanGoRunYay());
        var away = Waypoint<Trigger>(mission, "ZedAway", new Vector3(10f, 0f, -10f));
        Condition(away, mission, "ZedEscaped");
        away.m_OnActivation.AddListener(() => Live<DefendZedMission>().WaitAfterMission_OnActivation());

        // Zed's own steps: to the boxes once he is covered, then away once he may run.
        var bot = mission.gameObject.AddComponent<IBotMission>();
        Set(bot, "m_Character", zed);
        ZedStep(bot, "ZedToBoxes", atBoxes.transform.position, mission, "ZedCanGoBoxes").m_OnActivation.AddListener(() => Live<DefendZedMission>().ZedInBoxesYay());
        ZedStep(bot, "ZedRunsAway", away.transform.position, mission, "ZedCanGoRun").m_OnActivation.AddListener(() => Live<DefendZedMission>().ZedEscapedYay());
        return sub;
    }

    // The electronics shop: buy a shotgun, go to Zed, who takes the player into the shop; the
    // shooting tutorial marks the electronics, the last one destroyed ends in a dialog, and the
    // player runs out through the exit.
    static SubMission Electro()
    {
        if (SunLight.I == null)
        {
            new GameObject("SunLight").AddComponent<SunLight>();
        }
        var sub = SubMission<ElectroMission>(new Vector3(-60f, 0f, -20f));
        var mission = sub.Mission;
        var zed = Zed(mission, new Vector3(-60f, 0f, -40f));
        zed.gameObject.AddComponent<MissionAI>();
        Set(mission, "m_Zed", zed);
        var bot = mission.gameObject.AddComponent<IBotMission>();
        Set(bot, "m_Character", zed);
        Set(bot, "m_Tasks", new List<SimpleWaypoint>());
        Set(mission, "m_TeleportIfFalse", Place("OutsideShop", mission.gameObject, new Vector3(-60f, 0f, -45f)));

        var shop = Child("ElectroShop", mission.gameObject);
        shop.SetActive(false);
        Set(mission, "m_Shop", shop);
        Set(mission, "LightIn", Child("LightIn", shop));
        Set(mission, "m_TeleportIfTrue", Place("InsideShop", shop, new Vector3(-60f, 0f, -100f)));
        Set(mission, "m_TeleportIfTrueZed", Place("ZedInShop", shop, new Vector3(-62f, 0f, -100f)));
        var exit = Place("ExitZone", shop, new Vector3(-60f, 0f, -96f)).gameObject;
        Set(mission, "playerExitZone", exit);
        var equipment = Child("Equipment", shop).transform;
        var tech = new List<CarLife>();
        for (int i = 0; i < 2; i++)
        {
            var tv = Place("Tech" + i, equipment.gameObject, new Vector3(-58f + i * 4f, 1f, -106f)).gameObject;
            tv.AddComponent<BoxCollider>();
            tv.AddComponent<CarDetails>();
            Child("Aim", tv);
            tech.Add(tv.AddComponent<CarLife>());
        }
        Set(mission, "m_Objects", tech.ToArray());
        Set(mission, "m_ObjectCount", tech.Count);
        var tutorial = shop.AddComponent<NewShootingTutorial>();
        Set(tutorial, "m_TutorialObjects", tech);
        Set(tutorial, "m_ParentEquipment", equipment);
        var targeter = new GameObject("Targeter");
        targeter.AddComponent<RectTransform>();
        Set(targeter.AddComponent<TargeterController>(), "m_Image", targeter.AddComponent<Image>());
        Resources.Register("UI/Targeter", targeter);
        Set(tutorial, "m_TargeterPrefab", targeter);

        GunShop(mission, "ShotgunShop", WeaponsSubTypes.SHOTGUN);
        var bought = Waypoint<Trigger>(mission, "ShotgunBought", new Vector3(40f, 0f, 20f));
        Condition(bought, mission, "ConditionBuyShotgun");
        bought.m_OnActivation.AddListener(() => Live<ElectroMission>().OnActivation_BuyShotgun());
        var meet = Waypoint<Destination>(mission, "ElectroZed", zed.transform.position);
        Set(meet, "m_Radius", 3f);
        meet.m_OnActivation.AddListener(() => Live<ElectroMission>().OnActivation_GoToZed());
        var destroyed = Waypoint<Trigger>(mission, "TechDestroyed", equipment.position);
        Condition(destroyed, mission, "ConditionTechnoIsDestroyed");
        destroyed.m_OnActivation.AddListener(() => Live<ElectroMission>().SetOnExitTrigger());
        var leave = Waypoint<Destination>(mission, "ElectroExit", exit.transform.position);
        Set(leave, "m_Radius", 2f);
        leave.m_OnActivation.AddListener(() => Live<ElectroMission>().OnActivation_PlayerExitZone());
        return sub;
    }

    // Reaching the gun shop opens the category of weapons that the mission asks for.
    static void GunShop(IMission mission, string name, WeaponsSubTypes category)
    {
        var shop = Waypoint<Destination>(mission, name, new Vector3(40f, 0f, 20f));
        Set(shop, "m_Radius", 3f);
        shop.m_OnActivation.AddListener(() => WeaponShopEnabler.I.SetAvailableCategory(category));
    }

    static Transform Place(string name, GameObject parent, Vector3 position)
    {
        var place = Child(name, parent).transform;
        place.position = position;
        return place;
    }

    // A step of a bot's own list, checked by the bot every frame.
    static Destination ZedStep(IBotMission bot, string name, Vector3 position, IMission mission, string condition)
    {
        var step = Child(name, bot.gameObject).AddComponent<Destination>();
        step.transform.position = position;
        step.m_Condition = new FuncEvent();
        step.m_ConditionFailed = new FuncEvent();
        step.m_OnActivation = new UnityEngine.Events.UnityEvent();
        step.m_OnDeactivation = new UnityEngine.Events.UnityEvent();
        Set(step, "m_Radius", 2f);
        Condition(step, mission, condition);
        AddTask(bot, typeof(IBotMission), step);
        return step;
    }
}
