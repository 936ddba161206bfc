/// <summary>
/// One weapon category; its ID is the WeaponsSubTypes value and MaxStats holds the maxima the
/// stats are measured against.
/// </summary>
public class WeaponData : TemplateData<WeaponInfo>
{
    public static string[] StatsName;

    public WeaponData(int id, WeaponInfo maxStats, WeaponInfo[] items) : base(id, maxStats, items) { }

    /// <summary>
    /// Damage, accuracy and cage size as fractions of the category maxima; a maximum of zero or
    /// below yields 0.
    /// </summary>
    public override Stats[] ViewStats(WeaponInfo info)
    {
        return new Stats[]
        {
            new Stats { Name = StatsName[0], Value = MaxStats.Damage > 0 ? info.Damage / MaxStats.Damage : 0 },
            new Stats { Name = StatsName[1], Value = MaxStats.MaxDispersion > 0 ? 1 - info.MaxDispersion / MaxStats.MaxDispersion : 0 },
            new Stats { Name = StatsName[2], Value = MaxStats.MaxCountAmmoInCage > 0 ? (float)info.MaxCountAmmoInCage / MaxStats.MaxCountAmmoInCage : 0 }
        };
    }
}
