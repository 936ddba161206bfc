using System;

/// <summary>
/// Passes the story missions' analytics moments on to whoever listens.
/// </summary>
public static class MissionAnalyticHelper
{
    public static event Action<WindowState, UserAction> TeleportWindow;

    public static void SetTeleportWindow(WindowState window, UserAction action)
    {
        if (TeleportWindow != null)
            TeleportWindow(window, action);
    }
}
