/*
 * ObjectsFamily that also stores a read-only integer passed as type at construction; TYPE returns
 * that same ID.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class ImprovedObjectsFamily<T> : ObjectsFamily<T>, IID
{
    public readonly int ID;

    public ImprovedObjectsFamily(int type, IGenericPoolByIntID<T> ObjectModule, int capacity = 5)
        :base(ObjectModule, capacity)
    {
        this.ID = type;
    }

    public int TYPE
    {
        get
        {
            return ID;
        }
    }
}
