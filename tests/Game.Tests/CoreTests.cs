/*
 * Covers the shared game services after a city start. These are data loading and pause, periodic
 * and on-quit saving of player data, and culture-independent list parsing. They also include the
 * exported cube mesh, timers, settings, pooled audio, scene reload, tab panels, user messages,
 * analytics, notifications and behaviour when offline. Output swaps Console.Out for a
 * StringWriter, runs an action and always restores the writer. It is used wherever a side effect
 * shows only as a console line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests
{
    [Fact]
    public void TheSessionLoadsItsDataAndPausesTimeAndSound()
    {
        City.Start();
        Assert.NotNull(GameController.Instance);
        Assert.Equal(19, VehiclesMiscStaticData.CountVehicleCategoryObject((int)CategoryVehicle.CAR));
        Assert.Equal(6, VehiclesMiscStaticData.CountVehicleCategoryObject((int)CategoryVehicle.MOTORCYCLE));
        Assert.True(VehiclesMiscStaticData.IsColorByID((int)CategoryVehicle.CAR, (int)CarsKinds.Solo));

        bool? raised = null;
        Action<bool> onPause = state => raised = state;
        GameController.SetPause += onPause;
        // A pooled source is taken and played so the test can see that Pause stops it and
        // Pause(false) resumes it, while timeScale goes to 0 and back to 1.
        AudioController.RegisterFreeSource(out AudioSource source, false);
        source.Play();
        GameController.Pause(true);
        GameController.SetPause -= onPause;

        Assert.True(raised);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(source.isPlaying);
        GameController.Pause(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void ProgressIsSavedEveryTenSecondsAndOnQuitAndLoadedByTheNextStart()
    {
        City.Start();
        StaticData.PD.Money = 500;
        // Saving runs on a ten-second period. At 9 s nothing is stored yet. By 10.5 s, PD.Money
        // holds 500 in PlayerPrefs.
        Engine.Run(9f);
        Assert.Equal(0, PlayerPrefs.GetInt("PD.Money"));
        Engine.Run(1.5f);
        Assert.Equal(500, PlayerPrefs.GetInt("PD.Money"));

        StaticData.PD.Money = 700;
        StaticData.PD.CarTypes[3] = 1;
        StaticData.PD.OpenedSkinWeapons[2].Add(4);
        // Engine.Quit saves the later changes, and the following City.Start(false) reads them
        // back: money 700, car type 3 and the skin list for index 2.
        Engine.Quit();
        City.Start(false);

        Assert.Equal(700, StaticData.PD.Money);
        Assert.Equal(1, StaticData.PD.CarTypes[3]);
        Assert.Equal(new[] { 4 }, StaticData.PD.OpenedSkinWeapons[2]);
    }

    [Fact]
    public void ListsOfDecimalsAreWrittenAndReadBackUnderADecimalComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // ru-RU uses a decimal comma. The round trip must still return 1.5 and 2.25, so the text
        // format cannot depend on the current culture. The old culture is restored in finally.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            var lists = new Dictionary<int, List<float>> { { 1, new List<float> { 1.5f, 2.25f } } };
            string text = DataParser.Convert_T_TList_DictionaryToString(lists);
            Assert.Equal(new[] { 1.5f, 2.25f }, DataParser.ConvertStringTo_T_TList_Dictionary<int, float>(ref text)[1]);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void TheCubeFileNamesOnlyTheVerticesItHas()
    {
        City.Start();
        new GameObject("Cube").AddComponent<ManualCreateCube>();
        Engine.Step();
        // The component writes AAA_MYBOX.obj to the working directory during its first frame. The
        // file is deleted at once so a later run cannot read a stale copy.
        string[] lines = File.ReadAllLines("AAA_MYBOX.obj");
        File.Delete("AAA_MYBOX.obj");

        int vertices = Array.FindAll(lines, l => l.StartsWith("v ")).Length;
        string[] faces = Array.FindAll(lines, l => l.StartsWith("f "));
        // A cube has 8 vertices and 12 triangles. Every face index must be a vertex number from 1
        // to 8, since OBJ indices start at 1.
        Assert.Equal((8, 12), (vertices, faces.Length));
        foreach (string face in faces)
        {
            foreach (string index in face.Substring(2).Split(' '))
            {
                Assert.True(int.TryParse(index, out int n) && n >= 1 && n <= vertices, face);
            }
        }
    }

    [Fact]
    public void TimersFireOnScaledOrUnscaledTime()
    {
        City.Start();
        int scaled = 0, unscaled = 0;
        TimerController.StaticAddTimer(1f, () => scaled++);
        TimerController.StaticAddTimer(1f, () => unscaled++, true);
        // The stopped timer must never fire. Had it fired, scaled would have jumped by 10.
        int stopped = TimerController.StaticAddTimer(0.5f, () => scaled += 10);
        TimerController.StaticStopTimer(stopped);

        // While paused, timeScale is 0, so after 1.5 s only the unscaled timer has fired: (0, 1).
        // After unpausing, the scaled one fires too: (1, 1).
        GameController.Pause(true);
        Engine.Run(1.5f);
        Assert.Equal((0, 1), (scaled, unscaled));

        GameController.Pause(false);
        Engine.Run(1.5f);
        Assert.Equal((1, 1), (scaled, unscaled));
    }

    [Fact]
    public void ATimerStoppedByAnActionOrByAnOldHandleLeavesTheOthersRunning()
    {
        City.Start();
        int fired = 0;
        TimerController.StaticAddTimer(0f, () => fired++);
        int later = TimerController.StaticAddTimer(5f, () => fired += 10);
        // All three zero-delay timers run in the same frame, and the third stops the 5-second one.
        // So fired ends at 1, and the +10 never arrives within the later 6 seconds.
        TimerController.StaticAddTimer(0f, () => TimerController.StaticStopTimer(later));
        Engine.Step();
        Assert.Equal(1, fired);

        // The handle of a timer that has fired stops no newer timer.
        int done = TimerController.StaticAddTimer(0f, () => { });
        // Once done has fired, its handle is stale. Stopping it must leave the newer 0.5 s timer
        // running, which brings fired to 2.
        Engine.Step();
        TimerController.StaticAddTimer(0.5f, () => fired++);
        TimerController.StaticStopTimer(done);
        Engine.Run(6f);
        Assert.Equal(2, fired);
    }

    [Fact]
    public void TheSettingsButtonsTurnSoundAndMusicOffAndOnInThePlayerData()
    {
        City.Start();
        Program.Command("click SettingsTab");
        // Turning sound and music off sets the audio volume and both saved values to 0, and it
        // swaps SoundOnButton for SoundOffButton. Turning sound back on restores 1.
        Program.Command("click SoundOnButton");
        Program.Command("click MusicOnButton");

        Assert.Equal(0f, AudioController.SoundVolume);
        Assert.Equal(0f, StaticData.PD.Sound);
        Assert.Equal(0f, StaticData.PD.Music);
        Assert.Null(GameObject.Find("SoundOnButton"));

        Program.Command("click SoundOffButton");
        Assert.Equal(1f, StaticData.PD.Sound);
        Assert.NotNull(GameObject.Find("SoundOnButton"));
    }

    [Fact]
    public void TheAmbienceLoopsAndTheListenerFollowsThePlayer()
    {
        City.Start();
        AudioSource ambience = GameObject.Find("AudioSource").GetComponent<AudioSource>();
        Assert.True(ambience.isPlaying && ambience.loop);

        // The listener copies the player's position each frame, so one step after the player moves
        // to (5, 0, 7) it stands there too.
        Player.CurrentObjectPlayerControl.position = new Vector3(5f, 0f, 7f);
        Engine.Step();
        Assert.Equal(Player.CurrentObjectPlayerControl.position, GameObject.Find("AudioListener").transform.position);
    }

    [Fact]
    public void AShortSoundIsFreedAfterItsLifeTime()
    {
        City.Start();
        // A second later the pooled source has stopped and dropped its clip, leaving it free for
        // the next sound.
        AudioController.PlaySoundAtPosition(new AudioClip(), Vector3.zero, 0, 1f, 0.5f);
        AudioSource source = GameObject.Find("PoolAudioSource").GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Engine.Run(1f);
        Assert.False(source.isPlaying);
        Assert.Null(source.clip);
    }

    [Fact]
    public void TheReloadTabShowsTheLoadingScreenThenLoadsScene2()
    {
        City.Start();
        StaticData.PD.Gems = 3;
        // The reload writes player data first, so Gems 3 is already in PlayerPrefs. It shows the
        // loading panel at 0%. Progress rises within half a second, and by 1.1 s the panel is gone
        // and a GameController exists again.
        Program.Command("click ReloadButton");

        UIPanelLoading loading = GameObject.Find("Canvas").GetComponentInChildren<UIPanelLoading>();
        Assert.Equal("0%", loading.LoadPercent.text);
        Assert.True(loading.LoadPercent.enabled);
        Assert.Equal(3, PlayerPrefs.GetInt("PD.Gems"));

        Engine.Run(0.5f);
        Assert.NotEqual("0%", loading.LoadPercent.text);
        Assert.True(loading.LoadSlider.value > 0f);

        Engine.Run(0.6f);
        Assert.Null(GameObject.Find("Canvas").GetComponentInChildren<UIPanelLoading>());
        Assert.NotNull(GameController.Instance);
    }

    [Fact]
    public void TheTabsShowOnePanelAtATime()
    {
        City.Start();
        Assert.NotNull(GameObject.Find("MapTabPanel"));
        Assert.Null(GameObject.Find("SettingsTabPanel"));
        Assert.Null(GameObject.Find("ShareButton"));

        Program.Command("click SettingsTab");
        Assert.Null(GameObject.Find("MapTabPanel"));
        Assert.NotNull(GameObject.Find("SettingsTabPanel"));
    }

    [Fact]
    public void ASystemMessagePausesTheGameUntilItsButton()
    {
        City.Start();
        // A system message pauses the game and hides the joystick until MessageButton is pressed.
        // Then both are restored and the message object is removed.
        ControllerMessageForUser.I.SetMessage("No internet", TypeMessageForUser.MessageWithIcon);
        Engine.Step();

        Assert.True(GameController.Paused);
        Assert.False(MobileJoystick.I.IsShow);
        Assert.Equal("No internet", GameObject.Find("MessageWithIconText").GetComponent<Text>().text);
        Program.Command("click MessageButton");
        Assert.False(GameController.Paused);
        Assert.True(MobileJoystick.I.IsShow);
        Assert.Null(GameObject.Find("MessageForUser"));

        // A quick message hides after its given time: 1 s is given, and it is gone at 1.1 s.
        QuickMessageController.Instance.SetText("Hello", 1f);
        Assert.NotNull(GameObject.Find("QuickMessagePanel"));
        Engine.Run(1.1f);
        Assert.Null(GameObject.Find("QuickMessagePanel"));

        var bar = GameObject.Find("InformationPanel").GetComponent<InformationPanel>();
        Text barText = GameObject.Find("InformationText").GetComponent<Text>();
        bar.SetPanelText("Mission complete");
        bar.StartPanel();
        // The information bar still shows its text at 2.5 s and has hidden it by 9 s.
        Engine.Run(2.5f);
        Assert.True(barText.enabled);
        Engine.Run(6.5f);
        Assert.False(barText.enabled);
    }

    [Fact]
    public void PlayTimeIsReportedToAnalytics()
    {
        // Its state is kept for the run of the application: a new run starts without it.
        foreach (string field in new[] { "m_IsInit", "Periods" })
        {
            // Both private static fields are set to null by name through reflection. Renaming
            // either of them makes this line throw.
            typeof(AnalyticGameTime).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        string output = Output(() =>
        {
            City.Start();
            // 61 seconds of play carry the session past the 0-60 second bucket, which is then
            // reported as ended.
            Engine.Run(61f);
        });
        Assert.Contains("AppMetrica: GAME_TIME_END 0-60 seconds", output);
    }

    [Fact]
    public void TheStartSchedulesTheLocalNotification()
    {
        string output = Output(() => City.Start());
        Assert.Contains("LocalNotificationReceiver.ShowNotification([Game, Game, The city is waiting for you!], 43200, 0, True)", output);
        // After scheduling, the LocalNotifications object no longer carries its component.
        Assert.Null(GameObject.Find("LocalNotifications").GetComponent<LocalNotifications>());
    }

    [Fact]
    public void TheRateButtonOpensTheStorePage()
    {
        City.Start();
        string output = Output(() => Program.Command("click RateButton"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", output);
    }

    [Fact]
    public void OfflineThePromoPageIsNotOpenedAndTheGameGoesOn()
    {
        City.Start();
        // With no network, three seconds pass with no promo received or shown, and the game stays
        // unpaused.
        Engine.Run(3f);
        Assert.False(PromoSDK.IsReceive);
        Assert.False(PromoSDK.IsOneShot);
        Assert.False(GameController.Paused);
    }

    /// <summary>
    /// Returns everything written to the console while action ran. The old writer is put back even
    /// if action throws.
    /// </summary>
    internal static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }
}
