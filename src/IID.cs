/// <summary>
/// Exposes one integer type code through the TYPE property.
/// </summary>
public interface IID {
    int TYPE {get;}
}
