/*
 * Holds a player's state: money, gems, pack counts, health, armor, volume levels, and dictionaries
 * of weapons, cars, missions, clothes and quest timers keyed by integer ID. Each numeric property
 * clamps on set, so its field stays between zero and its maximum. FilterData repairs loaded
 * values: it refills zero health and, for one game version, copies ammo counts to new weapon IDs.
 * The version helpers compare dotted version strings number by number.
 */
using System;
using System.Collections.Generic;

public class PlayerData
{
    public static readonly int MaxPlayerHealth = 100;
    public static readonly int MaxPlayerArmor = 100;
    public static readonly int MaxShareCount = 3;
    public static readonly int MaxMoney = 9999999;
    public static readonly int MaxGems = 9999999;
    public static readonly int MaxInAppPackage = 999;
    private static readonly int[] WeaponIDs = new int[6]
    {
      0,
      1,
      2,
      3,
      4,
      5
    };
    public Dictionary<int, int> ChosedWeapons;
    public Dictionary<int, int> ChosedSkinWeapons;
    public Dictionary<int, int> OpenedWeapons;
    public Dictionary<int, int> CountAmmoWeapons;
    public Dictionary<int, List<int>> OpenedSkinWeapons;
    public Dictionary<int, int> CarTypes;
    public Dictionary<int, int> CarSkins;
    public Dictionary<int, int> CompletedMissions;
    public Dictionary<int, int> Clothes;
    public Dictionary<int, int> ClothesOnHero;
    public Dictionary<int, long> QuestGiverTimers;
    private int countHealthPackage;
    private int countArmorPackage;
    private int currentHealth;
    private int currentArmor;
    private int money;
    private int gems;
    private int carCountCap;
    private int clothesCountCap;
    private int shareCount;
    private float sound;
    private float music;
    private const string v1_0_14 = "1.0.14";

    public float Sound
    {
      get => this.sound;
      // Clamps to 0..1, so 1.5 stores 1 and -0.2 stores 0.
      set => this.sound = value > 1.0 ? 1f : (value < 0.0 ? 0.0f : value);
    }

    public float Music
    {
      get => this.music;
      set => this.music = value > 1.0 ? 1f : (value < 0.0 ? 0.0f : value);
    }

    public int ShareCount
    {
      get => this.shareCount;
      set => this.shareCount = value > PlayerData.MaxShareCount ? PlayerData.MaxShareCount : (value < 0 ? 0 : value);
    }

    public int CountHealthPackage
    {
      get => this.countHealthPackage;
      set => this.countHealthPackage = value > PlayerData.MaxInAppPackage ? PlayerData.MaxInAppPackage : (value < 0 ? 0 : value);
    }

    public int CountArmorPackage
    {
      get => this.countArmorPackage;
      set => this.countArmorPackage = value > PlayerData.MaxInAppPackage ? PlayerData.MaxInAppPackage : (value < 0 ? 0 : value);
    }

    public int CurrentHealth
    {
      get => this.currentHealth;
      // A value of 150 is stored as 100 and -5 as 0; within this class the fields are written only
      // through these setters.
      set => this.currentHealth = value > PlayerData.MaxPlayerHealth ? PlayerData.MaxPlayerHealth : (value < 0 ? 0 : value);
    }

    public int CurrentArmor
    {
      get => this.currentArmor;
      set => this.currentArmor = value > PlayerData.MaxPlayerArmor ? PlayerData.MaxPlayerArmor : (value < 0 ? 0 : value);
    }

    public int Money
    {
      get => this.money;
      set => this.money = value > PlayerData.MaxMoney ? PlayerData.MaxMoney : (value < 0 ? 0 : value);
    }

    public int Gems
    {
      get => this.gems;
      set => this.gems = value > PlayerData.MaxGems ? PlayerData.MaxGems : (value < 0 ? 0 : value);
    }

    public string VersionGame { get; set; }

    public string PrevVersionGame { get; set; }

    public void FilterData()
    {
      // A health of 0 is raised to the maximum, 100; any other value is kept.
      if (this.CurrentHealth == 0)
        this.CurrentHealth = PlayerData.MaxPlayerHealth;
      this.RestoreWeaponsIDs();
    }

    [Obsolete("TGA3 1.0.14")]
    private void RestoreWeaponsIDs()
    {
      // Runs only when VersionGame parses and equals 1.0.14 exactly; any other or unreadable
      // version leaves the ammo untouched.
      if (!this.CheckVersionEquals(PlayerData.v1_0_14))
        return;
      // CountAmmoWeapons needs keys 0 and 3 here, because the dictionary indexer throws for a
      // missing key; ammo under 0 is copied to 10 and ammo under 3 to 40, each only when positive,
      // and the old entries remain.
      int countAmmoWeapon1 = this.CountAmmoWeapons[0];
      if (countAmmoWeapon1 > 0)
        this.CountAmmoWeapons[10] = countAmmoWeapon1;
      int countAmmoWeapon2 = this.CountAmmoWeapons[3];
      if (countAmmoWeapon2 <= 0)
        return;
      this.CountAmmoWeapons[40] = countAmmoWeapon2;
    }

    private int CheckVersion(string str1, string str2, int countSeparate = 3)
    {
      // Returns -2 when the strings cannot be compared, otherwise 1, 0 or -1 as str1 is newer
      // than, equal to or older than str2.
      int result = -2;
      if (countSeparate < 0 || string.IsNullOrEmpty(str1) || string.IsNullOrEmpty(str2))
        return result;
      string[] parts1 = str1.Split('.');
      if (parts1.Length < countSeparate)
        return result;
      string[] parts2 = str2.Split('.');
      if (parts2.Length < countSeparate || parts1.Length != parts2.Length)
        return result;
      result = 0;
      for (int index = 0; index < parts1.Length; ++index)
      {
        int part1;
        int part2;
        // Parts compare as integers, not as text: "1.0.14" against "1.0.9" reaches 14 > 9 and
        // returns 1.
        if (!int.TryParse(parts1[index], out part1) || !int.TryParse(parts2[index], out part2))
          return -2;
        if (part1 > part2)
          result = 1;
        else if (part1 < part2)
          result = -1;
        if (result != 0)
          return result;
      }
      return result;
    }

    private int CheckWithCurrentVersion(string str1, int countSeparate = 3) => string.IsNullOrEmpty(this.VersionGame) ? -2 : this.CheckVersion(str1, this.VersionGame, countSeparate);

    /// <summary>
    /// A -2 result counts as not equal, so a missing VersionGame never matches.
    /// </summary>
    private bool CheckVersionEquals(string str1) => this.CheckWithCurrentVersion(str1) == 0;

    private bool EqualsPrevAndCurrentVersions() => this.CheckVersionEquals(this.PrevVersionGame);
}
