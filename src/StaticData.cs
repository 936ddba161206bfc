/*
 * Keeps the player's save in one lazily loaded PlayerData and moves it to and from PlayerPrefs
 * under keys prefixed with "PD.". LoadPlayerData reads every value with a default, adds entries
 * for any weapon, cloth or slot kind the save lacks, filters the data and then raises EndLoadPD.
 * SavePlayerData writes the same keys back, flushes PlayerPrefs and raises EndSavePD. Dictionaries
 * are stored as strings through DataParser, so loading and saving must use matching converter
 * pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StaticData
{
    /// <summary>
    /// Read once, when the class is first used; the mission texts use it to choose Russian over
    /// English.
    /// </summary>
    public static readonly bool RUL = Application.systemLanguage == SystemLanguage.Russian;

    public static bool ChangeTutorialOnGame;

    public static event Action EndLoadPD;
    public static event Action EndSavePD;

    private const string Prefix = "PD.";
    private static PlayerData pd;

    public static PlayerData PD
    {
        get
        {
            // The first access loads the save; later accesses return the same object until
            // LoadPlayerData runs again.
            if (pd == null)
            {
                LoadPlayerData();
            }
            return pd;
        }
    }

    public static void LoadPlayerData()
    {
        var data = new PlayerData();
        // On a first run, sound and music start at full volume, money at zero and health at its
        // maximum.
        data.Sound = PlayerPrefs.GetFloat(Prefix + "Sound", 1f);
        data.Music = PlayerPrefs.GetFloat(Prefix + "Music", 1f);
        data.Money = PlayerPrefs.GetInt(Prefix + "Money", 0);
        data.Gems = PlayerPrefs.GetInt(Prefix + "Gems", 0);
        data.CurrentHealth = PlayerPrefs.GetInt(Prefix + "CurrentHealth", PlayerData.MaxPlayerHealth);
        data.CurrentArmor = PlayerPrefs.GetInt(Prefix + "CurrentArmor", 0);
        data.CountHealthPackage = PlayerPrefs.GetInt(Prefix + "CountHealthPackage", 0);
        data.CountArmorPackage = PlayerPrefs.GetInt(Prefix + "CountArmorPackage", 0);
        data.ShareCount = PlayerPrefs.GetInt(Prefix + "ShareCount", 0);
        data.VersionGame = PlayerPrefs.GetString(Prefix + "VersionGame", string.Empty);

        data.ChosedWeapons = LoadDictionary("ChosedWeapons");
        data.ChosedSkinWeapons = LoadDictionary("ChosedSkinWeapons");
        data.OpenedWeapons = LoadDictionary("OpenedWeapons");
        data.CountAmmoWeapons = LoadDictionary("CountAmmoWeapons");
        data.CarTypes = LoadDictionary("CarTypes");
        data.CarSkins = LoadDictionary("CarSkins");
        data.CompletedMissions = LoadDictionary("CompletedMissions");
        data.Clothes = LoadDictionary("Clothes");
        data.ClothesOnHero = LoadDictionary("ClothesOnHero");
        string timers = PlayerPrefs.GetString(Prefix + "QuestGiverTimers", string.Empty);
        data.QuestGiverTimers = DataParser.ConvertStringTo_T_T_Dictionary<int, long>(timers);
        string skins = PlayerPrefs.GetString(Prefix + "OpenedSkinWeapons", string.Empty);
        data.OpenedSkinWeapons = DataParser.ConvertStringTo_T_TList_Dictionary<int, int>(ref skins);

        // Every enum value gets an entry, so a lookup by any kind finds a key even when the stored
        // save lacks that kind. Fists start opened with 1, and every other weapon starts closed
        // with -1.
        foreach (WeaponsKinds kind in Enum.GetValues(typeof(WeaponsKinds)))
        {
            int key = (int)kind;
            if (!data.OpenedWeapons.ContainsKey(key))
            {
                data.OpenedWeapons.Add(key, kind == WeaponsKinds.Fists ? 1 : -1);
            }
            if (!data.OpenedSkinWeapons.ContainsKey(key))
            {
                data.OpenedSkinWeapons.Add(key, new List<int>());
            }
        }
        foreach (ClothKinds kind in Enum.GetValues(typeof(ClothKinds)))
        {
            if (!data.Clothes.ContainsKey((int)kind))
            {
                // Missing clothes get 0, and empty hero slots get -1.
                data.Clothes.Add((int)kind, 0);
            }
        }
        foreach (ClothesSlotType slot in Enum.GetValues(typeof(ClothesSlotType)))
        {
            if (!data.ClothesOnHero.ContainsKey((int)slot))
            {
                data.ClothesOnHero.Add((int)slot, -1);
            }
        }

        // pd is set only after filtering, and before EndLoadPD fires, so handlers that read PD get
        // the new data instead of loading again.
        data.FilterData();
        pd = data;

        if (EndLoadPD != null)
            EndLoadPD();
    }

    public static void SavePlayerData()
    {
        // Reading PD loads the save first if it was never loaded, so saving never writes from a
        // null object.
        PlayerData data = PD;
        PlayerPrefs.SetFloat(Prefix + "Sound", data.Sound);
        PlayerPrefs.SetFloat(Prefix + "Music", data.Music);
        PlayerPrefs.SetInt(Prefix + "Money", data.Money);
        PlayerPrefs.SetInt(Prefix + "Gems", data.Gems);
        PlayerPrefs.SetInt(Prefix + "CurrentHealth", data.CurrentHealth);
        PlayerPrefs.SetInt(Prefix + "CurrentArmor", data.CurrentArmor);
        PlayerPrefs.SetInt(Prefix + "CountHealthPackage", data.CountHealthPackage);
        PlayerPrefs.SetInt(Prefix + "CountArmorPackage", data.CountArmorPackage);
        PlayerPrefs.SetInt(Prefix + "ShareCount", data.ShareCount);
        // A null version is stored as an empty string.
        PlayerPrefs.SetString(Prefix + "VersionGame", data.VersionGame ?? string.Empty);

        SaveDictionary("ChosedWeapons", data.ChosedWeapons);
        SaveDictionary("ChosedSkinWeapons", data.ChosedSkinWeapons);
        SaveDictionary("OpenedWeapons", data.OpenedWeapons);
        SaveDictionary("CountAmmoWeapons", data.CountAmmoWeapons);
        SaveDictionary("CarTypes", data.CarTypes);
        SaveDictionary("CarSkins", data.CarSkins);
        SaveDictionary("CompletedMissions", data.CompletedMissions);
        SaveDictionary("Clothes", data.Clothes);
        SaveDictionary("ClothesOnHero", data.ClothesOnHero);
        PlayerPrefs.SetString(Prefix + "QuestGiverTimers", DataParser.Convert_T_T_DictionaryToString(data.QuestGiverTimers));
        PlayerPrefs.SetString(Prefix + "OpenedSkinWeapons", DataParser.Convert_T_TList_DictionaryToString(data.OpenedSkinWeapons));
        // Writes PlayerPrefs to disk now rather than waiting for Unity to do it on quit.
        PlayerPrefs.Save();

        if (EndSavePD != null)
            EndSavePD();
    }

    private static Dictionary<int, int> LoadDictionary(string name)
    {
        // Each dictionary lives under "PD." plus its name, for example "PD.Clothes".
        return DataParser.ConvertStringTo_T_T_Dictionary<int, int>(PlayerPrefs.GetString(Prefix + name, string.Empty));
    }

    private static void SaveDictionary(string name, Dictionary<int, int> dict)
    {
        PlayerPrefs.SetString(Prefix + name, DataParser.Convert_T_T_DictionaryToString(dict));
    }
}
