/// <summary>
/// Exposes armor points as a readable and writable ValueInfo.
/// </summary>
public interface IArmor {
    ValueInfo ArmorPoints {get; set;}
}
