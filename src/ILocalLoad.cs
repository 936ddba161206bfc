/// <summary>
/// Looks up a value by key, taking a default value, and deletes keys.
/// </summary>
public interface ILocalLoad<T1, T2>
{
	T2 Get(T1 key, T2 defaultValue);

	void DeleteElement(T1 key);
}
