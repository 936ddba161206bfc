/// <summary>
/// Gives an element back and reports success as a bool.
/// </summary>
public interface IReturnObject<T>
{
	bool Return(T elem);
}
