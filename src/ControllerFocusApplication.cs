/*
 * Reports application focus changes through the static ChangeFocus event and manages a deep pause.
 * Losing focus pauses the game and remembers whether it was already paused; Static_UnDeepPause
 * restores that earlier state. Focus changes caused by ads and manual control are handled
 * separately.
 */
using System;
using UnityEngine;
using Advertising;

public class ControllerFocusApplication : MonoBehaviour
{
    public enum FocusState
    {
        Start,
        UnFocus,
        Focus
    }

    public static class Options
    {
        public const int NONE = 0;
        public const int MANUAL = 1;
        public const int ADSHOW = 3;
    }

    public static event Action<FocusState, int> ChangeFocus;

    /// <summary>
    /// Static state; Awake resets it, except wasPaused, which is always set again before it is
    /// read.
    /// </summary>
    private static bool isDeepPause;
    private static bool wasPaused;
    private static bool isManual;
    private static bool isAdShown;

    private void Awake()
    {
        isDeepPause = false;
        isManual = false;
        isAdShown = false;
    }

    private void OnEnable()
    {
        AdCernel.ChangeState += OnAdState;
    }

    private void OnDisable()
    {
        AdCernel.ChangeState -= OnAdState;
    }

    private void OnAdState(AdCernel.StateInfo info)
    {
        // Any ad state other than Ended marks the next focus return as ad-caused.
        if (info.StateAdvert != AdCernel.StateAdvert.Ended)
            isAdShown = true;
    }

    private void OnApplicationFocus(bool focus)
    {
        // While manual control is on, system focus events are ignored.
        if (isManual)
            return;

        if (focus)
        {
            // Regaining focus only raises ChangeFocus, with ADSHOW when an ad was shown; the deep
            // pause stays until Static_UnDeepPause or Static_ManualFocus(true).
            int options = isAdShown ? Options.ADSHOW : Options.NONE;
            isAdShown = false;
            CallChangeFocus(FocusState.Start, options);
        }
        else if (!isAdShown)
        {
            Static_DeepPause();
            CallChangeFocus(FocusState.UnFocus, Options.NONE);
        }
    }

    public static void CallChangeFocus(FocusState state, int options)
    {
        if (ChangeFocus != null)
            ChangeFocus(state, options);
    }

    public static void Static_DeepPause()
    {
        // Repeated calls do nothing, so wasPaused keeps the state from before the first pause.
        if (isDeepPause)
            return;
        isDeepPause = true;
        wasPaused = GameController.Paused;
        GameController.Pause(true);
    }

    public static void Static_UnDeepPause()
    {
        if (!isDeepPause)
            return;
        isDeepPause = false;
        GameController.Pause(wasPaused);
    }

    public static void Static_ManualFocus(bool focus)
    {
        // Static_ManualFocus(false) switches system focus handling off until
        // Static_ManualFocus(true).
        isManual = !focus;
        if (focus)
        {
            Static_UnDeepPause();
            CallChangeFocus(FocusState.Focus, Options.MANUAL);
        }
        else
        {
            Static_DeepPause();
        }
    }
}
