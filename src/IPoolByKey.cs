/// <summary>
/// Keyed pool: every member except the parameterless Clear takes a key U, so counting, getting,
/// clearing and removal work per key.
/// </summary>
public interface IPool<U, T> : IReturnObjectByKey<U, T>
{
	void Clear();

	void Clear(U key);

	int Count(U key);

	void SetFactoryMethod(FactoryMethod<U, T> _factory);

	T Get(U key);

	bool TryGet(U key, out T elem);

	bool Remove(U key, T elem);

	bool RemoveWithReference(U key, T elem);

	void RemoveCount(U key, int count);
}
