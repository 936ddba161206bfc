/// <summary>
/// Stores a value under a key, where key and value share type T.
/// </summary>
public interface ILocalSave<T>
{
	void Set(T key, T value);
}
