// The tutorials. The story-mission arbitration, the splash hints over the game, and the
// shop tutorials that the story missions switch on.
using PrilaVan;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void CityTutorial()
    {
        // The canvas is found by name, as in the side missions. Every UI part below is built under
        // it.
        GameObject canvas = GameObject.Find("Canvas");

        var missions = new GameObject("ControllerGlobalMission");
        missions.AddComponent<ControllerGlobalMission>();
        // The main-story controller is a child of the global mission controller.
        Child("ControllerMissionMainStory", missions).AddComponent<ControllerMissionMainStory>();

        SplashScreen(canvas);
        // ShopTutorials finds the shop doors and shop screens by name. Those must already exist
        // and be active, or the lookups throw.
        ShopTutorials(canvas);
        Hallway(canvas);
        // The tutorial objects are built only while CompletedMissions has no key 1. A player who
        // has finished mission 1 gets none of them.
        if (!StaticData.PD.CompletedMissions.ContainsKey(1))
        {
            TutorialMission();
        }
    }

    // The tutorial mission of a new player (until mission 1 is completed), after the intro: its
    // parts are prefabs under Missions/MissionPrefabs/Tutorial/. Part 2: Zed walks up, then the
    // drive in the mission's car to the port; part 3: the port's crane lifts the container.
    static void TutorialMission()
    {
        // FindObjectOfType only sees active objects. If none is found, a crane environment with
        // one "PortCrane" child is made.
        if (Object.FindObjectOfType<CranesEnvironment>() == null)
        {
            var cranes = new GameObject("CranesEnvironment");
            Set(cranes.AddComponent<CranesEnvironment>(), "m_Cranes", new[] { Child("PortCrane", cranes) });
        }

        var part2 = new GameObject("MissionTutorialPart2").AddComponent<MissionTutorialPart2>();
        GameObject root = part2.gameObject;
        // The player starts 10 units west of the car. PosZ is 4 units ahead of the player in z,
        // and Zed spawns 10 units ahead at (-20, 0, 0).
        part2.CarStartPos = Point("CarStartPos", root, new Vector3(-10f, 0f, -10f));
        part2.PlayerStartPos = Point("PlayerStartPos", root, new Vector3(-20f, 0f, -10f));
        part2.PosZ = Point("PosZ", root, new Vector3(-20f, 0f, -6f));
        // The car uses the first item of the car data looked up with CategoryVehicle.CAR cast to
        // int. Its special colours are white and red.
        part2.prefabCar = Vehicle<CarInfo, CarDetails>("TutorialCar", CategoryVehicle.CAR, StaticDataObjects.Cars.GetData((int)CategoryVehicle.CAR).Items[0]);
        part2.prefabCar.GetComponent<CarDetails>().SpecialColors = new[] { Color.white, Color.red };
        Resources.Register("Missions/MissionPrefabs/Tutorial/Car", part2.prefabCar);
        part2.Z = Zed(root, new Vector3(-20f, 0f, 0f));
        // The analytics entrance at (55, 0, 55) lies about 7 units (the square root of 50) before
        // the port checkpoint at (60, 0, 60).
        part2.Checkpoint = Zone("PortCheckpoint", root, new Vector3(60f, 0f, 60f));
        Set(part2, "m_ForAnalytics", Zone("PortEntrance", root, new Vector3(55f, 0f, 55f)));
        // AnalyticZonesForPart2 is a non-public nested type, so it is created by reflection. If
        // the name ever differs, GetNestedType returns null and CreateInstance throws.
        var zones = System.Activator.CreateInstance(typeof(MissionTutorialPart2).GetNestedType("AnalyticZonesForPart2", System.Reflection.BindingFlags.NonPublic));
        foreach (string side in new[] { "North", "South", "Center", "West", "East" })
        {
            // Each side name is both a member of the zones object and part of the child's name, so
            // "North" fills North with the BoxCollider on "ZoneNorth".
            Set(zones, side, Child("Zone" + side, root).AddComponent<BoxCollider>());
        }
        Set(part2, "m_AnalyticZones", zones);
        part2.Fliper = root.AddComponent<CarFliper>();

        GameObject crane = Child("TutorialCrane", root);
        crane.transform.position = new Vector3(70f, 0f, 60f);
        // The crane starts hidden at (70, 0, 60). Its magnet is a trigger under the Arrow, so it
        // moves whenever the Arrow moves.
        crane.SetActive(false);
        var picking = crane.AddComponent<PickingCrane>();
        picking.Arrow = Child("Arrow", crane).transform;
        picking.Magnet = Point("Magnet", picking.Arrow.gameObject, new Vector3(0f, 0f, 10f));
        picking.Magnet.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        picking.Magnet.gameObject.AddComponent<PickingCraneMagnet>();
        part2.Crane = crane;
        GameObject container = Child("TutorialContainer", root);
        container.transform.position = new Vector3(70f, 0f, 70f);
        container.AddComponent<BoxCollider>();
        // Kinematic, so physics leaves the container in place until code moves it.
        container.AddComponent<Rigidbody>().isKinematic = true;
        part2.Container = container;
        // The two doors are 2 units apart in x and 2 units short of the container in z.
        part2.ContainerDoors = new[] { Point("ContainerDoorLeft", root, new Vector3(69f, 0f, 68f)), Point("ContainerDoorRight", root, new Vector3(71f, 0f, 68f)) };
        // The whole part 2 root is registered, including the crane, the container and the zones.
        Resources.Register("Missions/MissionPrefabs/Tutorial/MissionTutorialPart2", root);

        var part3 = new GameObject("MissionTutorialPart3").AddComponent<MissionTutorialPart3>();
        GameObject craneCam = Child("CraneCamera", part3.gameObject);
        craneCam.AddComponent<Camera>();
        // The crane camera starts disabled. Part 3 keeps only its transform, a camera spot 20
        // units up at (60, 20, 40), and the player spot at (62, 0, 60), 8 units west of the crane.
        craneCam.SetActive(false);
        part3.CraneCam = craneCam.transform;
        part3.CameraPosCrane = Point("CameraPosCrane", part3.gameObject, new Vector3(60f, 20f, 40f));
        part3.PlayerPosCrane = Point("PlayerPosCrane", part3.gameObject, new Vector3(62f, 0f, 60f));
        Resources.Register("Missions/MissionPrefabs/Tutorial/MissionTutorialPart3", part3.gameObject);

        // It starts when the intro has been played (host/City.Tutorial.Intro.cs).
        var main = new GameObject("MissionTutorialMain");
        // The main object is made inactive before its component is added, so MissionTutorialMain's
        // Awake waits until the object is switched on. Its end trigger is a SwitchTrigger on a
        // separate root object, so it is not disabled along with main.
        main.SetActive(false);
        main.AddComponent<MissionTutorialMain>().trigger = new GameObject("TutorialEnd").AddComponent<SwitchTrigger>();
        TutorialIntro(main);
    }

    static TriggerZone Zone(string name, GameObject parent, Vector3 position)
    {
        GameObject zone = Child(name, parent);
        zone.transform.position = position;
        // The zone is placed in world space and made a trigger, so it reports entry without
        // blocking.
        zone.AddComponent<BoxCollider>().isTrigger = true;
        return zone.AddComponent<TriggerZone>();
    }

    // Zed, who walks up to the player at the start of part 2.
    static CharacterInfo Zed(GameObject parent, Vector3 position)
    {
        GameObject zed = Child("Zed", parent);
        zed.transform.position = position;
        return Character(zed);
    }

    // A character of a mission: its body, mover and AI, and its combat with its inventory.
    static CharacterInfo Character(GameObject go)
    {
        // The components are added in this order. On an active object, Unity runs each Awake as
        // soon as its component is added, so one looking up a later component in Awake would not
        // find it. The hallway enemies escape this because their hallway is already inactive.
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<NavMeshAgent>();
        var info = go.AddComponent<CharacterInfo>();
        go.AddComponent<Healther>();
        go.AddComponent<ThirdPersonCharacter>();
        go.AddComponent<Character>();
        go.AddComponent<ImprovedAICharacterControl>();
        go.AddComponent<IKController>();
        go.AddComponent<AnimatorWrapper>();
        go.AddComponent<CharacterCombat>();
        go.AddComponent<CharacterInventory>();
        return info;
    }

    // The hallway shoot-out: two lines of cover points, each held by two gunmen; the player's cover
    // controller (off while the hallway is not played: it answers the attack button) and the run
    // between the points; the targeters' layers and the blood pool. The hallway is off until it is
    // played: its gunmen and cover controller answer the player's weapons and buttons.
    static void Hallway(GameObject canvas)
    {
        GameObject layers = Child("ImageViewer", canvas);
        // The viewer's two places are the layer children, in order: layer 0, then layer 1.
        layers.AddComponent<ImageViewer>().Places = new[] { Child("ImageLayer0", layers), Child("ImageLayer1", layers) };
        // The marker template is a RectTransform with an Image, which NewTargeter draws through.
        // It is registered under "UI/TargetMarkerNew".
        var marker = new GameObject("TargetMarkerNew");
        marker.AddComponent<RectTransform>();
        Set(marker.AddComponent<NewTargeter>(), "m_Image", marker.AddComponent<Image>());
        Resources.Register("UI/TargetMarkerNew", marker);
        var pool = new GameObject("BulletHitPool").AddComponent<BulletHitPoolController>();
        var blood = new GameObject("HallwayBlood");
        blood.AddComponent<ParticleSystem>();
        // The pool's blood prefab carries a particle system, while the hit prefab is an empty
        // object.
        Set(pool, "m_BloodPrefab", blood);
        Set(pool, "m_HitPrefab", new GameObject("HallwayHit"));

        var hallway = Child("Hallway", new GameObject("HallwayScene"));
        // The hallway is disabled before any of its parts are added, so none of their Awake or
        // OnEnable calls run until it is switched on.
        hallway.SetActive(false);
        hallway.transform.position = new Vector3(0f, 0f, -200f);
        var mission = hallway.AddComponent<HallwayMission>();
        mission.Lines = new NewCoverLine[2];
        // The "previous" variable survives from one line to the next, so the chain runs 00, 01,
        // 10, 11. Point 10's LeftNode is point 01 of the other line. Only point 00 has no left
        // node and keeps CanReturnToParentNode at its default.
        CoverPoint previous = null;
        for (int line = 0; line < 2; line++)
        {
            mission.Lines[line] = new NewCoverLine { LinePoints = new CoverPoint[2], EnemiesInLine = new EnemyHallway[2] };
            for (int i = 0; i < 2; i++)
            {
                var point = Child("CoverPoint" + line + i, hallway).AddComponent<CoverPoint>();
                point.transform.position = hallway.transform.position + new Vector3(i * 4f, 0f, line * 8f);
                point.type = i == 0 ? CoverType.TALL_L : CoverType.TALL_R;
                GameObject highlight = Child("CoverHighlight" + line + i, point.gameObject);
                highlight.SetActive(false);
                Set(point, "m_Highlight", highlight);
                if (previous != null)
                {
                    point.LeftNode = previous;
                    previous.RightNode = point;
                    point.CanReturnToParentNode = true;
                }
                previous = point;
                mission.Lines[line].LinePoints[i] = point;

                var enemyPoint = Child("EnemyCover" + line + i, hallway).AddComponent<CoverPoint>();
                enemyPoint.transform.position = point.transform.position + new Vector3(0f, 0f, 12f);
                enemyPoint.type = point.type;
                Set(enemyPoint, "m_IsFreePoint", false);
                GameObject enemyHighlight = Child("EnemyCoverHighlight" + line + i, enemyPoint.gameObject);
                enemyHighlight.SetActive(false);
                Set(enemyPoint, "m_Highlight", enemyHighlight);
                mission.Lines[line].EnemiesInLine[i] = HallwayEnemy("HallwayEnemy" + line + i, hallway, enemyPoint, line * 2 + i);
            }
        }
        // The start is point 00, the head of the chain.
        mission.StartPoint = mission.Lines[0].LinePoints[0];

        // Its tutorial: the targeter over the first line's gunmen, the HOLD hint and the swipe.
        var targeter = new GameObject("ShootoutTargeter");
        targeter.AddComponent<RectTransform>();
        var targeterImage = targeter.AddComponent<Image>();
        var targeterAnimation = targeter.AddComponent<TutorialAnimations>();
        targeterAnimation.Target = targeterImage;
        // The two swipe sprites are blank new Sprites. The image, the animation and the controller
        // all share the one Image.
        targeterAnimation.ListSpriteSwipeImage = new[] { new Sprite(), new Sprite() };
        var targeterController = targeter.AddComponent<TargeterController>();
        Set(targeterController, "m_Image", targeterImage);
        Set(targeterController, "m_Animation", targeterAnimation);
        Resources.Register("UI/ShootoutTargeter", targeter);
        var shootout = hallway.AddComponent<Tutorial.NewShootoutTutorial>();
        Set(shootout, "m_TargeterPrefab", targeter);
        Set(shootout, "m_TutorialHallwayMobs", new[] { mission.Lines[0].EnemiesInLine[0].transform, mission.Lines[0].EnemiesInLine[1].transform });

        GameObject characterGo = Child("HallwayCharacter", hallway);
        var character = characterGo.AddComponent<MainCharacterHallwayController>();
        // The cover system is what joins the mission's lines to the hallway character.
        var cover = hallway.AddComponent<NewCoverSystem>();
        Set(cover, "m_Mission", mission);
        Set(cover, "m_Character", character);
    }

    static EnemyHallway HallwayEnemy(string name, GameObject hallway, CoverPoint cover, int id)
    {
        GameObject root = Child(name, hallway);
        GameObject model = Child(name + "Model", root);
        // The model gets the full character set of components, and the enemy component goes on the
        // root above it.
        Character(model);
        // His body takes shots, and his mesh keeps him a target; all stand at his cover point.
        GameObject hips = Child("Hips", model);
        hips.AddComponent<CapsuleCollider>();
        // Only the hips carry a collider, and they are marked as the Body limb, so every hit on
        // this gunman counts as a body hit.
        hips.AddComponent<CharacterLimb>().Limb = TypeCharacterLimb.Body;
        Child("RightHand", hips);
        Child("Mesh", model).AddComponent<SkinnedMeshRenderer>();
        model.AddComponent<CharacterEffectReceiver>();
        root.transform.position = cover.transform.position;
        // He faces the player's covers.
        root.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        model.AddComponent<EnemyHallwayAnimator>();
        var enemy = root.AddComponent<EnemyHallway>();
        enemy.ID = id;
        enemy.coverPoint = cover;
        // "Aim" is an empty child of the model, used as his targetPos.
        enemy.targetPos = Child(name + "Aim", model);
        return enemy;
    }

    // The hint overlay: its hand and fingers, the background that closes it, the car-seat and
    // plus buttons, and one group of texts per hint type in the enum's order.
    static void SplashScreen(GameObject canvas)
    {
        GameObject root = Child("SplashTutorial", canvas);
        GameObject overlay = Child("SplashOverlay", root);
        var splash = root.AddComponent<SplashTutorial>();
        GameObject background = Child("SplashBackground", overlay);
        var closer = background.AddComponent<UIPointerDownUpElements>();
        // The background is the one element, with ID 0, of the pointer handler that closes the
        // overlay. Its Image is that element's visual.
        Set(closer, "Elements", new[] { new UIPointerDownUpElements.Element { ID = 0, Visual = background.AddComponent<Image>() } });
        Set(splash, "m_BackGround", closer);
        Set(splash, "hand", Child("SplashHand", overlay).AddComponent<RectTransform>());
        Set(splash, "m_leftFinger", Child("SplashLeftFinger", overlay).AddComponent<RectTransform>());
        Set(splash, "m_rightFinger", Child("SplashRightFinger", overlay).AddComponent<RectTransform>());
        Set(splash, "m_TriangleForPlus", Child("SplashPlusTriangle", overlay).AddComponent<RectTransform>());
        Set(splash, "m_InteractiveButtons", Buttons(Child("SplashButtons", overlay), "SplashCarSeatButton", "SplashPlusButton"));
        Set(splash, "buttonText", Child("SplashOkText", overlay).AddComponent<Text>());
        Set(splash, "m_ForShootingTutorial", Child("ShootingTutorialText", root).AddComponent<Text>());
        GameObject finger = Child("ShootoutFinger", root);
        finger.SetActive(false);
        // The shootout finger starts hidden, and its trace does not.
        Set(splash, "m_ForShootoutTutorial", finger.AddComponent<RectTransform>());
        Set(splash, "m_ForShootoutTraceTutorial", Child("ShootoutFingerTrace", root).AddComponent<RectTransform>());
        GameObject points = Child("ShootoutPoints", root);
        for (int i = 0; i < 8; i++)
        {
            // The eight points are spaced 10 units apart along x, from 0 to 70, in child order.
            Child("ShootoutPoint" + i, points).AddComponent<RectTransform>().anchoredPosition = new Vector2(i * 10f, 0f);
        }
        Set(splash, "m_ParentPointsForShootoutTutorial", points.transform);

        // Each count belongs to the SplashTutorialType whose value equals its index. Value 0 gets
        // five texts, 1 gets one, 2 gets two, 3 gets one, and 4 gets none. This only lines up
        // while the enum's values run 0 to 4 in that order.
        int[] texts = { 5, 1, 2, 1, 0 };
        var elements = new SplashTutorial.TextElements[texts.Length];
        for (int i = 0; i < texts.Length; i++)
        {
            var type = (SplashTutorialType)i;
            GameObject group = Child("Splash" + type, overlay);
            elements[i] = new SplashTutorial.TextElements { Type = type, GO = group, Texts = new SplashTutorial.TextInfo[texts[i]] };
            for (int t = 0; t < texts[i]; t++)
            {
                elements[i].Texts[t] = new SplashTutorial.TextInfo { Name = "Text" + t, Txt = Child("Splash" + type + "Text" + t, group).AddComponent<Text>() };
            }
            // Every type but NotClick gets a hand position.
            if (type != SplashTutorialType.NotClick)
            {
                elements[i].HandPosition = Child("Splash" + type + "Hand", group).AddComponent<RectTransform>();
            }
        }
        Set(splash, "textElem", elements);
    }

    // The weapon-shop tutorials (rifle, shotgun) and the clothes-shop tutorial, each off until
    // its story mission switches it on; every step lights up one button of the shop's screen.
    static void ShopTutorials(GameObject canvas)
    {
        GameObject holder = new GameObject("ShopTutorials");
        var kostyl = holder.AddComponent<KostylForTutorial>();
        // The rifle and shotgun tutorials use the same door and the same Buy and Back buttons, and
        // differ only in their category button. The clothes tutorial adds a Dress step, making
        // four steps.
        Set(kostyl, "m_WeaponRifleTutor", ShopTutorial("WeaponRifleTutorial", holder, canvas, "WeaponShopDoor", "WeaponShop", "Category3", "Buy", "Back"));
        Set(kostyl, "m_WeaponShotgunTutor", ShopTutorial("WeaponShotgunTutorial", holder, canvas, "WeaponShopDoor", "WeaponShop", "Category2", "Buy", "Back"));
        Set(kostyl, "m_ClothTutor", ShopTutorial("ClothTutorial", holder, canvas, "ClothesShopDoor", "ClothesShop", "Category0", "Buy", "Dress", "Back"));
    }

    static GameObject ShopTutorial(string name, GameObject holder, GameObject canvas, string door, string shop, params string[] buttons)
    {
        GameObject go = Child(name, holder);
        go.SetActive(false);
        var tutorial = go.AddComponent<BuildingTutorial>();
        // The door is found by name, so it must be active. The shop screen is found with
        // Transform.Find among the canvas's direct children, and that also finds an inactive one.
        tutorial.HomeDoor = GameObject.Find(door).GetComponent<MapInteractiveObject>();
        tutorial.BuildingPanelUI = canvas.transform.Find(shop + "UI").gameObject;
        tutorial.StepsForTutorial = new TutorialStep[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Each button is a direct child of the screen named after the shop plus the step, for
            // example "WeaponShopCategory3".
            GameObject button = tutorial.BuildingPanelUI.transform.Find(shop + buttons[i]).gameObject;
            var element = button.GetComponent<TutorialElement>();
            // A button already fitted by an earlier tutorial keeps its element, so the rifle and
            // shotgun tutorials share one element and animation on "WeaponShopBuy" and
            // "WeaponShopBack".
            if (element == null)
            {
                var animation = button.AddComponent<TutorialAnimations>();
                animation.Target = button.GetComponent<Image>();
                animation.EndColor = Color.red;
                element = button.AddComponent<TutorialElement>();
                element.SelfButton = button.GetComponent<Button>();
                element.AnimatedComponent = animation;
            }
            // Each step makes its button's Image flash toward red, which is the animation's
            // EndColor.
            tutorial.StepsForTutorial[i] = new TutorialStep { HighlightedElement = element, ElementAnimationType = AnimationsInCanvas.TypeAnimation.ImageFlashColor };
        }
        return go;
    }
}
