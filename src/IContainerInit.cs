/// <summary>
/// Initializes the implementer from a container object of generic type T.
/// </summary>
public interface IContainerInit<T> {
    void InitContainer(T container);
}
