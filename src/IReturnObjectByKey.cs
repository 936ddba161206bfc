/// <summary>
/// Gives an object back under a key and reports success as a bool.
/// </summary>
public interface IReturnObjectByKey<U, T>
{
	bool Return(U key, T obj);
}
