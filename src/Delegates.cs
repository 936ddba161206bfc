/// <summary>
/// Generic delegate shapes for predicates, key-and-object callbacks and try-style factories that
/// report success.
/// </summary>
public delegate bool CheckMethod<T>(T elem);

public delegate void EmptyMethod<U, T>(U key, T obj);

public delegate bool FactoryMethod<T>(out T obj);

public delegate bool FactoryMethod<U, T>(U key, out T obj);
