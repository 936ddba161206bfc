/// <summary>
/// Tries to take an object, giving it through out and returning a bool.
/// </summary>
public interface ITryGetObject<T>
{
	bool TryGet(out T elem);
}
