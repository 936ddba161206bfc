/// <summary>
/// Lets an element receive an IPool of its own element type.
/// </summary>
public interface IBindPoolWithElement<T> {
    void SetPool(IPool<T> pool);
}
