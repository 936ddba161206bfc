/// <summary>
/// Hands out objects by integer ID and takes them back.
/// </summary>
public interface IGenericPoolByIntID<T>
{
    bool Get(int id, out T obj);

    void Return(T obj);
}
