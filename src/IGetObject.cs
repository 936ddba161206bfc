/// <summary>
/// Generic interface with no members.
/// </summary>
public interface IGetObject<T>
{
}
