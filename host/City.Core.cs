// The city's session objects: the UI root, the game controller, saving, timers, audio, analytics,
// notifications, the promo page, the messages to the player, the pause menu tabs and the loading
// screen prefab.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The root "Canvas" is made first because later setup finds it by that name. The message,
    /// pause menu and loading panel builders run last; the first two hang their objects under this
    /// canvas.
    /// </summary>
    static partial void CityCore()
    {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<GameMenu>().CanvasRoot = canvas.transform;

        var game = new GameObject("GameController");
        game.AddComponent<GameController>();
        game.AddComponent<ControllerFocusApplication>();
        game.AddComponent<SaveDataController>();
        game.AddComponent<TimerController>();

        var audio = new GameObject("AudioController");
        // Three audio presets, in this order: the defaults, a fully 2D one (SpatialBlend 0) and a
        // looping one.
        Set(audio.AddComponent<AudioController>(), "settings", new[]
        {
            new AudioData(),
            new AudioData { SpatialBlend = 0f },
            new AudioData { Loop = true }
        });
        audio.AddComponent<AudioSettings>();
        // The AudioListener and its controller share one object.
        new GameObject("AudioListener").AddComponent<AudioListener>().gameObject.AddComponent<AudioListenerController>();

        // Four game-time limits in rising order: 60, 300, 600 and 1200.
        new GameObject("AnalyticGameTime").AddComponent<AnalyticGameTime>().LimitTimers = new[] { 60f, 300f, 600f, 1200f };

        var notifications = new GameObject("LocalNotifications").AddComponent<LocalNotifications>();
        // One notification text per language; the Russian and English arrays hold the same
        // message.
        Set(notifications, "RusTexts", new[] { "Город ждёт тебя!" });
        Set(notifications, "EngTexts", new[] { "The city is waiting for you!" });

        var promo = new GameObject("PromoSDK");
        promo.AddComponent<InAppBrowserBridge>();
        promo.AddComponent<PromoSDK>();

        CoreMessages(canvas);
        CorePauseMenu(canvas);
        CoreLoadingPanel();
    }

    // The city ambience, which listens to the player's vehicle: built after the player.
    static partial void CityCoreAmbience()
    {
        new GameObject("EnvironmentSound").AddComponent<EnvironmentSoundComponent>().citySoundsClip = new AudioClip();
    }

    // The system message with its button, the quick message and the information bar.
    static void CoreMessages(GameObject canvas)
    {
        var panel = Child("MessageForUser", canvas);
        var message = panel.AddComponent<UIMessageForUser>();
        message.OnlyMessage = Child("MessageText", panel).AddComponent<Text>();
        message.MessageWithIcon = Child("MessageWithIconText", panel).AddComponent<Text>();
        message.Icon = Child("MessageIcon", panel).AddComponent<Image>();
        message.Button = panel.AddComponent<UIPointerDownUpElements>();
        // The system message's button is a single press element with id 0, whose visual is the
        // Image on "MessageButton".
        Set(message.Button, "Elements", new[]
        {
            new UIPointerDownUpElements.Element { ID = 0, Visual = Child("MessageButton", panel).AddComponent<Image>() }
        });
        // The panel is hidden only after its texts, icon and button are attached.
        panel.SetActive(false);
        var controller = canvas.AddComponent<ControllerMessageForUser>();
        controller.UIMessagePanel = message;
        // The paused text is a pair: index 0 is Russian and index 1 is English.
        controller.RusEng_AppPause = new[] { "Игра на паузе", "The game is paused" };

        var quick = Child("QuickMessage", canvas).AddComponent<QuickMessageController>();
        quick.QuickMessagePanel = Child("QuickMessagePanel", quick.gameObject);
        quick.MessageText = Child("QuickMessageText", quick.QuickMessagePanel).AddComponent<Text>();

        var bar = Child("InformationPanel", canvas);
        var info = bar.AddComponent<InformationPanel>();
        // Adding a RectTransform replaces the object's Transform, so the bar's own transform
        // becomes the parent rect. The centre and edge rects are its children, and the text rect
        // sits inside the centre.
        info.ParentPanelRect = bar.AddComponent<RectTransform>();
        info.CenterRect = Child("InformationCenter", bar).AddComponent<RectTransform>();
        info.LeftEdgeRect = Child("InformationLeftEdge", bar).AddComponent<RectTransform>();
        info.RightEdgeRect = Child("InformationRightEdge", bar).AddComponent<RectTransform>();
        info.AchievmentMessageRect = Child("InformationText", info.CenterRect.gameObject).AddComponent<RectTransform>();
        info.AchievmentMessageRect.gameObject.AddComponent<Text>();
    }

    // The pause menu: the map and settings tabs, the settings buttons, reload, rate and share.
    static void CorePauseMenu(GameObject canvas)
    {
        var menu = Child("PauseMenu", canvas);
        var tabs = menu.AddComponent<TabButtonsControl>();
        tabs.Back = menu.AddComponent<Image>();
        // Tab order matters. Index 0 is the map tab and index 1 the settings tab, and the settings
        // panel below is taken by that index. The map tab's panel is named "MapTabPanel", which
        // the map setup finds by name.
        tabs.TabButtons = new[] { Tab(menu, "MapTab", Galvitix.CategoryType.Map), Tab(menu, "SettingsTab", Galvitix.CategoryType.Settings) };

        GameObject settingsTab = tabs.TabButtons[1].Panel;
        var settings = Child("SettingsPanel", settingsTab).AddComponent<SettingsPanel>();
        // Both buttons of each pair call the same handler, so either one toggles its setting.
        settings.SoundOnButton = Button(settings.gameObject, "SoundOnButton", settings.SwitchSound);
        settings.SoundOffButton = Button(settings.gameObject, "SoundOffButton", settings.SwitchSound);
        settings.MusicOnButton = Button(settings.gameObject, "MusicOnButton", settings.SwitchMusic);
        settings.MusicOffButton = Button(settings.gameObject, "MusicOffButton", settings.SwitchMusic);

        var right = Child("RightPanel", menu).AddComponent<RightPanel>();
        // The right panel's extra panels and their buttons are empty arrays, not null. Its
        // settings link is the same settings tab panel.
        right.Panels = new GameObject[0];
        right.PanelButtons = new Image[0];
        right.MapButton = right.gameObject.AddComponent<Image>();
        right.SettingsPanel = settingsTab;

        // The reload button calls the tab control's reload handler. Rate and share each get a
        // Button on their own object that calls their DoAction.
        Button(menu, "ReloadButton", tabs.OnClickButtonReload);
        var rate = Child("RateButton", menu).AddComponent<RateButton>();
        rate.gameObject.AddComponent<Button>().onClick.AddListener(rate.DoAction);
        var share = Child("ShareButton", menu).AddComponent<ShareButton>();
        share.gameObject.AddComponent<Button>().onClick.AddListener(share.DoAction);
    }

    /// <summary>
    /// The tab's panel is a sibling under the menu, not a child of the button: "MapTab" gets
    /// "MapTabPanel". White marks the active tab and black the inactive one.
    /// </summary>
    static TabButton Tab(GameObject menu, string name, Galvitix.CategoryType type)
    {
        var button = Child(name, menu);
        button.AddComponent<Image>();
        var tab = button.AddComponent<TabButton>();
        tab.Active = Color.white;
        tab.Deactive = Color.black;
        tab.Panel = Child(name + "Panel", menu);
        tab.Panel.AddComponent<TabPanel>().PanelType = type;
        return tab;
    }

    /// <summary>
    /// Wraps UIButton, adds the listener, and returns the button's GameObject rather than the
    /// Button.
    /// </summary>
    static GameObject Button(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        Button button = UIButton(name, parent);
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    // "UI/LoadingPanel": the percent, the tip, the slider, the promo background and the spinner.
    static void CoreLoadingPanel()
    {
        // The loading panel is a root object, not under the canvas. It is registered under
        // "UI/LoadingPanel" only once all its parts are attached.
        var panel = new GameObject("LoadingPanel");
        var loading = panel.AddComponent<UIPanelLoading>();
        loading.LoadPercent = Child("LoadPercent", panel).AddComponent<Text>();
        loading.LoadText = Child("LoadText", panel).AddComponent<Text>();
        loading.LoadSlider = Child("LoadSlider", panel).AddComponent<Slider>();
        var back = Child("LoadBack", panel);
        loading.SwitcherPromo = back.AddComponent<SwitchPromoImage>();
        loading.SwitcherPromo.LoadBackImage = back.AddComponent<Image>();
        // The promo switcher runs on awake and has an empty list of loading image indexes.
        loading.SwitcherPromo.SwitchOnAwake = true;
        loading.SwitcherPromo.IndexLoadingImages = new int[0];
        Child("LoadIndicator", panel).AddComponent<IndicatorLoading>();
        Resources.Register("UI/LoadingPanel", panel);
    }
}
