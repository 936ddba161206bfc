using UnityEngine;

/// <summary>
/// Базовый класс VehicleStatsInfo
/// </summary>
public class VehicleStatsInfo : IdentifierClass
{
    /// <summary>
    /// Максимальное здоровье
    /// </summary>
    public float MaxHealth = 500;

    /// <summary>
    /// Максимальная скорость
    /// </summary>
    public float MaxSpeed = 100;

    /// <summary>
    /// Максимальное управление
    /// </summary>
    public float MaxControl = 1;

    /// <summary>
    /// Конструктор для VehicleStatsInfo c тремя параметрами
    /// Здоровье, скорость, управление
    /// </summary>
    public VehicleStatsInfo(float health, float speed, float control, int id = int.MinValue)
    {
        // Type starts unset (int.MinValue) and is expected to be assigned when the item joins a
        // category.
        ID = id;
        Type = int.MinValue;
        MaxHealth = health;
        MaxSpeed = speed;
        MaxControl = control;
    }

    /// <summary>
    /// Конструктор для VehicleStatsInfo cо значениями по умолчанию
    /// </summary>
    public VehicleStatsInfo()
    {
        // These defaults differ from the field initializers, which the constructor overwrites.
        ID = int.MinValue;
        Type = int.MinValue;
        MaxHealth = 100;
        MaxSpeed = 100;
        MaxControl = 0.5f;
    }
}

public class CarStatsInfo : VehicleStatsInfo
{
    public CarStatsInfo(float health, float speed, float control, int id = int.MinValue) : base(health, speed, control, id) { }
}

public class MotoStatsInfo : VehicleStatsInfo
{
    public MotoStatsInfo(float health, float speed, float control, int id = int.MinValue) : base(health, speed, control, id) { }
}
