/// <summary>
/// Exposes health points as a readable and writable ValueInfo.
/// </summary>
public interface IHealth {
    ValueInfo HealthPoints {get; set;}
}
