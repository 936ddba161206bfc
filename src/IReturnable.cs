/// <summary>
/// Receives a CheckMethod&lt;T&gt; delegate that links the object to its pool.
/// </summary>
public interface IReturnable<T>
{
	void SetPool(CheckMethod<T> ret);
}
