/*
 * Sets up per-scene game state in Awake, pauses time and audio together, opens a one-shot promo
 * browser at start and reloads a scene on restart. Pause ignores a request for the state it is
 * already in and announces real changes through SetPause. While the promo browser is open, manual
 * focus is turned off. When the browser closes, focus is restored and the handler unsubscribes.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static Action<bool> SetPause;
    public static GameController Instance;

    public bool IsTutorial;
    public static bool Paused = false;

    public static void Pause(bool state)
    {
        // This early return keeps TimeManager, AudioController and SetPause listeners from getting
        // duplicate calls.
        if (Paused == state) return;
        Paused = state;
        TimeManager.Pause(state);
        AudioController.Pause(state);
        if(SetPause != null)
            SetPause(state);
    }

    void OnDestroy()
    {
        Healther.ResetGlobalEvents();
        CarLife.ResetGlobalEvents();
    }

    void Awake()
    {
        VehiclesMiscStaticData.Init();
        TimeManager.SetScaleTime(1.0f);
        Instance = this;
        Paused = false;

        ConstStrings.Init();
        Advertising.AdCernel.SetDefault();
    }
    
    void Start()
    {
        // The flag skips the promo once and is then cleared, so the next Start calls Promo again.
        if (StaticData.ChangeTutorialOnGame)
            StaticData.ChangeTutorialOnGame = false;
        else
            Promo();
    }

    public void Promo()
    {
        if (!PromoSDK.IsOneShot)
        {
            PromoSDK.BrowserActive += OnBrowserActive;
            PromoSDK.OpenBrowser("Begin Loading");
        }
    }

    void OnBrowserActive(bool state)
    {
        if (!state)
            PromoSDK.BrowserActive -= OnBrowserActive;

        ControllerFocusApplication.Static_ManualFocus(!state);
    }

    public void RESTART()
    {
        // Saving happens before the load so player data is written before the scene is replaced.
        StaticData.SavePlayerData();

        GameObject loadingPanel = Instantiate(Resources.Load("UI/LoadingPanel", typeof(GameObject))) as GameObject;
        loadingPanel.transform.SetParent(GameMenu.Instance.CanvasRoot, false);
        var async = SceneLoadAnalytics.SceneLoadAsync(2);
        // The loading panel sits under the menu canvas and tracks the async operation that
        // SceneLoadAsync returns for 2.
        loadingPanel.GetComponent<UIPanelLoading>().StartLoading(async, true, false);
    }

    void OnApplicationQuit()
    {
        StaticData.SavePlayerData();
    }
}
