/// <summary>
/// Returns an element of type T2. T1 is not used by any member.
/// </summary>
public interface IReturnElementByID<T1, T2>
{
	void Return(T2 elem);
}
