/*
 * Runs the boot scene from a cold start and checks the consent flow. With empty PlayerPrefs the
 * GDPR panel appears. Either button stores the choice in HandlerGDPR.GDPR and loads build index 1.
 * A choice saved by an earlier start skips the panel. Start resets the engine and records every
 * loaded build index in the loaded list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    readonly List<int> loaded = new List<int>();

    // A new start of the application, with the PlayerPrefs that earlier starts saved.
    void Start()
    {
        Engine.Reset();
        // sceneLoaded is static and Start runs twice in one test, so the handler is removed before
        // it is added to keep exactly one subscription.
        SceneManager.sceneLoaded -= OnLoaded;
        SceneManager.sceneLoaded += OnLoaded;
        Scenes.Start();
    }

    void OnLoaded(Scene scene, LoadSceneMode mode)
    {
        loaded.Add(scene.buildIndex);
    }

    void FirstStart()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Start();
        Assert.NotNull(GameObject.Find("GDPRPanel"));
    }

    [Fact]
    public void AcceptingConsentLoadsTheCity()
    {
        FirstStart();
        Engine.Run(1f);
        Assert.Equal(new[] { 0 }, loaded);

        Program.Command("click AcceptButton");
        Engine.Step();

        Assert.Equal(1, HandlerGDPR.GDPR);
        Assert.Equal(new[] { 0, 1 }, loaded);
        Assert.NotNull(GameObject.Find("SceneLoadAnalytics"));
        Assert.Null(GameObject.Find("GDPRPanel"));
    }

    [Fact]
    public void DecliningConsentAlsoGoesOn()
    {
        FirstStart();
        Program.Command("click DeclineButton");
        Engine.Run(1f);

        Assert.Equal(0, HandlerGDPR.GDPR);
        Assert.Equal(new[] { 0, 1 }, loaded);
    }

    [Fact]
    public void ConsentFromAnEarlierStartIsNotAskedAgain()
    {
        FirstStart();
        Program.Command("click AcceptButton");
        Engine.Quit();

        // The list is cleared and the static value set to -1, so the assertions rest only on what
        // the second start reads back from PlayerPrefs.
        loaded.Clear();
        HandlerGDPR.GDPR = -1;
        Start();
        Engine.Step();

        Assert.Null(GameObject.Find("GDPRPanel"));
        Assert.Equal(1, HandlerGDPR.GDPR);
        Assert.Equal(new[] { 0, 1 }, loaded);
    }
}
