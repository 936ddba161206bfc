/// <summary>
/// Exposes an integer subtype through the SUBTYPE property.
/// </summary>
public interface IType
{
	int SUBTYPE { get; }
}
