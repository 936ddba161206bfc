using UnityEngine;

// A start of the application that goes on to the city at once: consent was given in an earlier
// start. A new player starts with no saved progress; the tutorial mission and the story (its last
// mission, 4) count as done unless asked for.
public static class City
{
    public static void Start(bool newPlayer = true, bool tutorial = false, bool story = false)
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
        }
        if (newPlayer && !story)
        {
            StaticData.PD.CompletedMissions[4] = 1;
        }
        StaticData.SavePlayerData();
        Scenes.Start();
        Engine.Step();
    }
}
