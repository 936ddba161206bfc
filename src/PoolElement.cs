/// <summary>
/// Wraps a pooled value with a flag that starts as free.
/// </summary>
public class PoolElement<T>
{
    public T Value;
    public bool IsFree = true;

    public PoolElement(T value)
    {
        Value = value;
    }
}
