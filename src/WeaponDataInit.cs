/// <summary>
/// Builds the weapon catalog as six categories, each a WeaponData with a localized name, its
/// WeaponInfo items and one shared maxStats object. Each call creates fresh objects and also
/// overwrites the static WeaponData.StatsName labels. Items are configured through chained setters,
/// each of which yields a WeaponInfo.
/// </summary>
public class WeaponDataInit
{
    public static WeaponData[] Get()
    {
      // Shared by all categories: damage 200, dispersion 1, cage ammo 30; no item's damage reaches
      // 200, and the shotgun's 160 is the highest.
      WeaponInfo maxStats = new WeaponInfo()
      {
        Damage = 200,
        MaxDispersion = 1f,
        MaxCountAmmoInCage = 30
      };
      // Labels in the order damage, accuracy, ammo; the Russian strings are chosen when
      // StaticData.RUL is set.
      WeaponData.StatsName = new string[3]
      {
        StaticData.RUL ? "Урон" : "Damage",
        StaticData.RUL ? "Точность" : "Accuracy",
        StaticData.RUL ? "Патроны" : "Ammo's"
      };
      // Six categories, each with its subtype as ID. The array order fixes the category
      // order. Item IDs follow the category's position: pistols 10–13, submachine guns 20–21,
      // shotgun 30, rifles 40–43, sniper 50. PlayerData's migration writes ammo under keys 10 and
      // 40, so those IDs must stay stable.
      return new WeaponData[6]
      {
        new WeaponData((int)WeaponsSubTypes.FISTS, maxStats, new WeaponInfo[1]
        {
          new WeaponInfo(0, 0, "Fists").SetDamage(5).SetMisc(5, true, false)
        })
        {
          // Fists is a single item with no SetBaseData, SetDispersion or SetProjectile call,
          // unlike every firearm below.
          Name = StaticData.RUL ? "Ближний бой" : "Fists"
        },
        new WeaponData((int)WeaponsSubTypes.PISTOL, maxStats, new WeaponInfo[4]
        {
          new WeaponInfo(10, 0, "G-17").SetBaseData(17, 1003, 3f, 0.5f).SetDispersion(0.0f, 0.01f, 0.005f, 0.02f).SetDamage(10).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, false),
          new WeaponInfo(11, 0, "G-17 Laser").SetBaseData(17, 1003, 3f, 0.5f).SetDispersion(0.0f, 0.009f, 0.0045f, 0.02f).SetDamage(10).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, false),
          new WeaponInfo(12, 0, "G-17 Silence").SetBaseData(17, 1003, 3f, 0.5f).SetDispersion(0.0f, 0.007f, 0.0035f, 0.02f).SetDamage(8).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, false),
          new WeaponInfo(13, 0, "G-17 Full").SetBaseData(17, 1003, 3f, 0.5f).SetDispersion(0.0f, 0.0f, 0.0f, 0.0f).SetDamage(8).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, false)
        })
        {
          // The pistols share base and projectile data; Laser and Silence use smaller dispersion
          // values, Silence and Full cut damage from 10 to 8, and Full zeroes all dispersion.
          Name = StaticData.RUL ? "Пистолеты" : "Pistols"
        },
        new WeaponData((int)WeaponsSubTypes.SUBMACHINE, maxStats, new WeaponInfo[2]
        {
          new WeaponInfo(20, 0, "ShotShower").SetBaseData(30, 1003, 3f, 0.05f).SetDispersion(0.0f, 0.015f, 0.002f, 0.03f).SetDamage(12).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, false),
          new WeaponInfo(21, 0, "ShotShower Silence").SetBaseData(30, 1003, 3f, 0.05f).SetDispersion(0.0f, 0.01f, 0.001f, 0.03f).SetDamage(10).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, false)
        })
        {
          // The Silence variant lowers damage from 12 to 10 and uses smaller dispersion values.
          Name = StaticData.RUL ? "Полуавтомат" : "Submachine Gun"
        },
        new WeaponData((int)WeaponsSubTypes.SHOTGUN, maxStats, new WeaponInfo[1]
        {
          new WeaponInfo(30, 0, "Stack-1798").SetBaseData(8, 1000, 3f, 1f).SetDispersion(0.02f, 0.025f, 0.005f, 0.01f).SetDamage(160).SetProjectile(0, 100f, 200f, 250f, 10).SetMisc(5, false, true)
        })
        {
          // The shotgun is the only item whose last SetProjectile argument is 10 rather than 1.
          Name = StaticData.RUL ? "Дробовики" : "Shotguns"
        },
        new WeaponData((int)WeaponsSubTypes.RIFLE, maxStats, new WeaponInfo[4]
        {
          new WeaponInfo(40, 0, "M-2004").SetBaseData(30, 1020, 3f, 0.1f).SetDispersion(0.0f, 0.01f, 0.001f, 0.005f).SetDamage(20).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, true),
          new WeaponInfo(41, 0, "M-2004 Collimator").SetBaseData(30, 1020, 3f, 0.1f).SetDispersion(0.0f, 0.01f, 0.001f, 0.005f).SetDamage(20).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, true),
          new WeaponInfo(42, 0, "M-2004 Silence").SetBaseData(30, 1020, 3f, 0.1f).SetDispersion(0.0f, 0.01f, 0.001f, 0.005f).SetDamage(15).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, true),
          new WeaponInfo(43, 0, "M-2004 Full").SetBaseData(30, 1020, 3f, 0.1f).SetDispersion(0.0f, 0.0f, 0.0f, 0.0f).SetDamage(20).SetProjectile(0, 100f, 200f, 250f, 1).SetMisc(5, false, true)
        })
        {
          // Silence lowers damage from 20 to 15, Full zeroes dispersion, and Collimator matches
          // the base rifle in every value shown.
          Name = StaticData.RUL ? "Автоматы" : "Assault Rifles"
        },
        new WeaponData((int)WeaponsSubTypes.SNIPER, maxStats, new WeaponInfo[1]{ new WeaponInfo(50, 0, "SV-106").SetBaseData(10, 1000, 3f, 0.5f).SetDispersion(0.0f, 0.0f, 0.0f, 0.0f).SetDamage(150).SetProjectile(0, 100f, 300f, 1000f, 1).SetMisc(5, false, false) })
        {
          // The sniper's third and fourth SetProjectile values, 300 and 1000, exceed the 200 and
          // 250 that every other firearm uses.
          Name = StaticData.RUL ? "Винтовки" : "Sniper Rifles"
        }
      };
    }
}
