// Stands in for the in-app browser plugin: no browser here, an opened address is logged and
// stays open until CloseBrowser.
using System;

public static class InAppBrowser
{
    public class DisplayOptions
    {
        public bool displayURLAsPageTitle;
        public string backButtonText;
        public string barBackgroundColor;
        public string textColor;
        public bool shouldStickToPortrait;
    }

    static string openURL;

    public static void OpenURL(string URL, DisplayOptions displayOptions)
    {
        openURL = URL;
        Console.WriteLine("InAppBrowser: open " + URL);
    }

    // Closing an open browser raises the bridge's onBrowserClosed.
    public static void CloseBrowser()
    {
        if (openURL == null)
        {
            return;
        }
        Console.WriteLine("InAppBrowser: close " + openURL);
        openURL = null;
        if (InAppBrowserBridge.current != null)
        {
            InAppBrowserBridge.current.onBrowserClosed.Invoke();
        }
    }
}
