/*
 * Vehicle category data whose stats are shown as fractions of the category maximums. The car and
 * motorcycle subclasses only fix the item type.
 */
using UnityEngine;

/// <summary>
/// Параметры транспорта
/// </summary>
public class VehicleStatsData<T> : TemplateData<T> where T : VehicleStatsInfo
{
    public string[] StatsName { get; set; }
    /// <summary>
    /// Each value is the item stat divided by the category maximum, or 0 when that maximum is not
    /// positive. For example, a speed of 130 against a maximum of 160 gives 0.8125. StatsName must
    /// hold at least three labels, in the order health, speed, control.
    /// </summary>
    public override Stats[] ViewStats(T info)
    {
        string[] _names = StatsName;
        return new Stats[]{
            new Stats            { Name = _names[0], Value = MaxStats.MaxHealth  > 0 ? info.MaxHealth  / MaxStats.MaxHealth  : 0 },
            new Stats            { Name = _names[1], Value = MaxStats.MaxSpeed   > 0 ? info.MaxSpeed   / MaxStats.MaxSpeed   : 0 },
            new Stats            { Name = _names[2], Value = MaxStats.MaxControl > 0 ? info.MaxControl / MaxStats.MaxControl : 0 }
        };
    }
    public VehicleStatsData(int id, T maxStats, T[] items) : base(id, maxStats, items) { }
}

public class CarStatsData : VehicleStatsData<CarStatsInfo>
{
    public CarStatsData(int id, CarStatsInfo maxStats, CarStatsInfo[] items) : base(id, maxStats, items) { }
}

public class MotoStatsData : VehicleStatsData<MotoStatsInfo>
{
    public MotoStatsData(int id, MotoStatsInfo maxStats, MotoStatsInfo[] items) : base(id, maxStats, items) { }
}
