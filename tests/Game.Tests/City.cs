using UnityEngine;

// A start of the application that goes on to the city at once: consent was given in an earlier
// start. A new player starts with no saved progress.
public static class City
{
    public static void Start(bool newPlayer = true)
    {
        Engine.Reset();
        if (newPlayer)
        {
            PlayerPrefs.DeleteAll();
        }
        PlayerPrefs.SetInt("GDPR", 1);
        PlayerPrefs.Save();
        StaticData.LoadPlayerData();
        Scenes.Start();
        Engine.Step();
    }
}
