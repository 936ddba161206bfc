/*
 * A keyed object pool that notifies subscribers each time an element is returned successfully.
 * Listeners are kept in a Container and can be added or removed through the ReturnEvent accessors
 * or removed by ID. They are called only after base.Return reports success, and they receive the
 * same key and element.
 */
using System.Collections;
using System.Collections.Generic;

public sealed class ObjectsPoolByKeyWithReturnEvent<TKey, TValue> : ObjectsPoolByKey<TKey, TValue> where TValue : class
{
    private Container<EmptyMethod<TKey, TValue>> containerListeners = new Container<EmptyMethod<TKey, TValue>>();

    public ObjectsPoolByKeyWithReturnEvent(FactoryMethod<TKey, TValue> _factory, int capacity, IEqualityComparer<TKey> compare) : base(_factory, capacity, compare){}

    public override bool Return(TKey key, TValue elem)
    {
        var status = base.Return(key, elem);
        if (status)
            DelegateToListeners(key, elem);

        return status;
    }

    public event EmptyMethod<TKey, TValue> ReturnEvent
    {
        add { containerListeners.Add(value); }
        remove { containerListeners.Remove(value); }
    }

    public void RemoveListenerByID(int id)
    {
        containerListeners.Remove(id);
    }

    void DelegateToListeners(TKey key, TValue elem)
    {
        EmptyMethod<TKey, TValue> act;
        List<NodeByID<EmptyMethod<TKey, TValue>>> objs = containerListeners.Objects;

        // The loop walks backwards, so RemoveAt on a null entry does not shift the indices still
        // to be visited. Null entries are pruned, and the rest are invoked in reverse list order.
        for (int i = objs.Count - 1; i >= 0; i--)
        {
            act = objs[i].Value;
            if (act == null)
            {
                containerListeners.RemoveAt(i);
                continue;
            }

            act(key, elem);
        }
    }
}
