/// <summary>
/// Small key-based contracts: try-create or create by key and list keys, create by id and list ids,
/// get by id, get one element, and expose a key.
/// </summary>
public interface IFactoryByKey<T1, T2> {
    bool TryCreate(T1 id, out T2 elem);
    T2 Create(T1 id);
    T1[] GetKeys();
}

public interface IFactoryElementByID<T1, T2> {
    bool CreateElement(T1 id, out T2 elem);
    void GetIds(out T1[] ids);
}

public interface IGetElementByID<T1,T2> {
    bool Get(T1 id, out T2 elem);
}

public interface IGetElement<T> {
    bool GetElement(out T elem);
}

public interface IGetKey<T> {
    T Key {get;}
}

public interface IGetObjectByKey<T1, T2> {
    bool Get(T1 id, out T2 elem);
}
