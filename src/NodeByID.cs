/// <summary>
/// Pairs a value of any type with an integer ID.
/// </summary>
public class NodeByID<T>
{
    public int ID;
    public T Value;

    public NodeByID(int id, T value)
    {
        ID = id;
        Value = value;
    }
}
