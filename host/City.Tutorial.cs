// Part L: the tutorials. The story-mission arbitration, the splash hints over the game, and the
// shop tutorials that the story missions switch on.
using PrilaVan;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void CityTutorial()
    {
        GameObject canvas = GameObject.Find("Canvas");

        var missions = new GameObject("ControllerGlobalMission");
        missions.AddComponent<ControllerGlobalMission>();
        Child("ControllerMissionMainStory", missions).AddComponent<ControllerMissionMainStory>();

        SplashScreen(canvas);
        ShopTutorials(canvas);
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
        Set(closer, "Elements", new[] { new UIPointerDownUpElements.Element { ID = 0, Visual = background.AddComponent<Image>() } });
        Set(splash, "m_BackGround", closer);
        Set(splash, "hand", Child("SplashHand", overlay).AddComponent<RectTransform>());
        Set(splash, "m_leftFinger", Child("SplashLeftFinger", overlay).AddComponent<RectTransform>());
        Set(splash, "m_rightFinger", Child("SplashRightFinger", overlay).AddComponent<RectTransform>());
        Set(splash, "m_TriangleForPlus", Child("SplashPlusTriangle", overlay).AddComponent<RectTransform>());
        Set(splash, "m_InteractiveButtons", Buttons(Child("SplashButtons", overlay), "SplashCarSeatButton", "SplashPlusButton"));
        Set(splash, "buttonText", Child("SplashOkText", overlay).AddComponent<Text>());
        Set(splash, "m_ForShootingTutorial", Child("ShootingTutorialText", root).AddComponent<Text>());
        Set(splash, "m_ForShootoutTutorial", Child("ShootoutFinger", root).AddComponent<RectTransform>());
        Set(splash, "m_ForShootoutTraceTutorial", Child("ShootoutFingerTrace", root).AddComponent<RectTransform>());
        GameObject points = Child("ShootoutPoints", root);
        Child("ShootoutPoint0", points).AddComponent<RectTransform>();
        Child("ShootoutPoint1", points).AddComponent<RectTransform>();
        Set(splash, "m_ParentPointsForShootoutTutorial", points.transform);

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
        Set(kostyl, "m_WeaponRifleTutor", ShopTutorial("WeaponRifleTutorial", holder, canvas, "WeaponShopDoor", "WeaponShop", "Category3", "Buy", "Back"));
        Set(kostyl, "m_WeaponShotgunTutor", ShopTutorial("WeaponShotgunTutorial", holder, canvas, "WeaponShopDoor", "WeaponShop", "Category2", "Buy", "Back"));
        Set(kostyl, "m_ClothTutor", ShopTutorial("ClothTutorial", holder, canvas, "ClothesShopDoor", "ClothesShop", "Category0", "Buy", "Dress", "Back"));
    }

    static GameObject ShopTutorial(string name, GameObject holder, GameObject canvas, string door, string shop, params string[] buttons)
    {
        GameObject go = Child(name, holder);
        go.SetActive(false);
        var tutorial = go.AddComponent<BuildingTutorial>();
        tutorial.HomeDoor = GameObject.Find(door).GetComponent<MapInteractiveObject>();
        tutorial.BuildingPanelUI = canvas.transform.Find(shop + "UI").gameObject;
        tutorial.StepsForTutorial = new TutorialStep[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            GameObject button = tutorial.BuildingPanelUI.transform.Find(shop + buttons[i]).gameObject;
            var element = button.GetComponent<TutorialElement>();
            if (element == null)
            {
                var animation = button.AddComponent<TutorialAnimations>();
                animation.Target = button.GetComponent<Image>();
                animation.EndColor = Color.red;
                element = button.AddComponent<TutorialElement>();
                element.SelfButton = button.GetComponent<Button>();
                element.AnimatedComponent = animation;
            }
            tutorial.StepsForTutorial[i] = new TutorialStep { HighlightedElement = element, ElementAnimationType = AnimationsInCanvas.TypeAnimation.ImageFlashColor };
        }
        return go;
    }
}
