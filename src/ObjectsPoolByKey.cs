/*
 * Keeps free objects in a stack per key and hands them out before asking the factory for new ones.
 */
using System.Collections.Generic;

public class ObjectsPoolByKey<TKey, TValue> where TValue : class
{
    private readonly FactoryMethod<TKey, TValue> factory;
    private readonly int capacity;
    private readonly Dictionary<TKey, Stack<TValue>> free;

    public ObjectsPoolByKey(FactoryMethod<TKey, TValue> _factory, int capacity, IEqualityComparer<TKey> compare)
    {
        factory = _factory;
        this.capacity = capacity;
        free = new Dictionary<TKey, Stack<TValue>>(compare);
    }

    public TValue Get(TKey key)
    {
        Stack<TValue> stack;
        // A key with no free object falls back to the factory; no factory, or a factory returning
        // false, gives null.
        if (free.TryGetValue(key, out stack) && stack.Count > 0)
            return stack.Pop();

        TValue elem;
        return factory != null && factory(key, out elem) ? elem : null;
    }

    public virtual bool Return(TKey key, TValue elem)
    {
        if (elem == null)
            return false;

        Stack<TValue> stack;
        if (!free.TryGetValue(key, out stack))
        {
            // capacity only sizes a new stack; more objects may still be pushed.
            stack = new Stack<TValue>(capacity);
            free.Add(key, stack);
        }
        // Contains scans the stack, so an object returned twice is kept once and false is
        // returned.
        if (stack.Contains(elem))
            return false;

        stack.Push(elem);
        return true;
    }
}
