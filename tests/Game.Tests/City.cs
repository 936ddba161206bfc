using UnityEngine;

// A start of the application that goes on to the city at once: consent was given in an earlier
// start. A new player starts with no saved progress; the tutorial mission counts as done unless
// asked for.
public static class City
{
    public static void Start(bool newPlayer = true, bool tutorial = false)
    {
        Engine.Reset();
        if (newPlayer)
        {
            PlayerPrefs.DeleteAll();
        }
        PlayerPrefs.SetInt("GDPR", 1);
        PlayerPrefs.Save();
        StaticData.LoadPlayerData();
        if (newPlayer && !tutorial)
        {
            StaticData.PD.CompletedMissions[1] = 1;
            StaticData.SavePlayerData();
        }
        Scenes.Start();
        Engine.Step();
    }
}
