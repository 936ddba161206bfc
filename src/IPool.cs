/// <summary>
/// Pool contract joining return, get, instance-get and try-get with clearing, counting, removal and
/// a factory method.
/// </summary>
public interface IPool<T> : IReturnObject<T>, IGetObject<T>, IInstanceGetObject<T>, ITryGetObject<T>
{
	void Clear();

	int Count
	{
		get;
	}

	void SetFactoryMethod(FactoryMethod<T> _factory);

	void Remove(T elem);

	void RemoveWithReference(T elem);

	void RemoveCount(int count);
}
