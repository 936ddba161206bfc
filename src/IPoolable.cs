/// <summary>
/// Object that is told when it is recycled into a pool or removed from one.
/// </summary>
public interface IPoolable
{
	void RecycleInPool();

	void RemoveFromPool();
}
