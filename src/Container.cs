/*
 * Stores values in a list, each tagged with an ID from a counter that starts at 0 and is never
 * reused, even after removal.
 */
using System.Collections.Generic;

public class Container<T>
{
    public List<NodeByID<T>> Objects = new List<NodeByID<T>>();
    private int nextID;

    public int Add(T value)
    {
        int id = nextID++;
        Objects.Add(new NodeByID<T>(id, value));
        return id;
    }

    public void Remove(T value)
    {
        // Scans from the end, so of several equal values only the most recently added is removed.
        for (int i = Objects.Count - 1; i >= 0; i--)
        {
            if (EqualityComparer<T>.Default.Equals(Objects[i].Value, value))
            {
                Objects.RemoveAt(i);
                return;
            }
        }
    }

    public void Remove(int id)
    {
        for (int i = Objects.Count - 1; i >= 0; i--)
        {
            if (Objects[i].ID == id)
            {
                Objects.RemoveAt(i);
                return;
            }
        }
    }

    public void RemoveAt(int index)
    {
        // Index is a position in Objects, not an ID.
        Objects.RemoveAt(index);
    }
}
