/// <summary>
/// Objects of one family in a growing array; the first lastIndex entries are used. Objects come
/// from and go back to ObjectModule by ID.
/// </summary>
public abstract class ObjectsFamily<T>
{
    protected IGenericPoolByIntID<T> ObjectModule;
    protected T[] Objects;
    protected int lastIndex;

    protected ObjectsFamily(IGenericPoolByIntID<T> objectModule, int capacity = 5)
    {
        ObjectModule = objectModule;
        Objects = new T[capacity < 1 ? 1 : capacity];
    }

    public virtual int Count
    {
        get
        {
            return lastIndex;
        }
    }

    protected abstract bool CheckID(int id, T obj);

    public bool GetIndexByID(int id, out int index)
    {
        for(int i = 0; i < lastIndex; i++)
        {
            if(CheckID(id, Objects[i]))
            {
                index = i;
                return true;
            }
        }
        index = -1;
        return false;
    }

    public T GetObject(int id)
    {
        int index;
        return GetIndexByID(id, out index) ? Objects[index] : default(T);
    }

    /// <summary>
    /// False when the ID is already in the family or the module has no object for it.
    /// </summary>
    public virtual bool AddObject(int id)
    {
        int index;
        T obj;
        if(GetIndexByID(id, out index) || !ObjectModule.Get(id, out obj))
        {
            return false;
        }
        if(lastIndex == Objects.Length)
        {
            System.Array.Resize(ref Objects, Objects.Length * 2);
        }
        Objects[lastIndex++] = obj;
        return true;
    }

    public virtual bool RemoveObject(int id)
    {
        int index;
        if(!GetIndexByID(id, out index))
        {
            return false;
        }
        ObjectModule.Return(Objects[index]);
        lastIndex--;
        for(int i = index; i < lastIndex; i++)
        {
            Objects[i] = Objects[i + 1];
        }
        Objects[lastIndex] = default(T);
        return true;
    }
}
