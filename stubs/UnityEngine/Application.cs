// Stands in for the Unity engine: the application and the machine it runs on.
using System;
using System.Globalization;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;

        public static string productName => "Game";

        public static string identifier => "com.example.game";

        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>The game is built for Android, whatever the machine.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Russian and English are told apart here, and other languages give Unknown,
                // whereas Unity reports them by name.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ru":
                        return SystemLanguage.Russian;
                    case "en":
                        return SystemLanguage.English;
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }

        public static NetworkReachability internetReachability =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url)
        {
            // This only logs, whereas Unity opens the address with the system's handler.
            Debug.Log("OpenURL: " + url);
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        English = 10,
        Russian = 30,
        Unknown = 42
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }
}
