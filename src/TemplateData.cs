/// <summary>
/// Holds a group of items that share one type id, along with a max-stats entry, and finds items by
/// ID with a linear search; subclasses turn an item into Stats rows.
/// </summary>
public abstract class TemplateData<T> : IdentifierClass where T : IdentifierClass
{
	public T MaxStats;

	public T[] Items;

	public TemplateData(int id, T maxStats, T[] items)
	{
		base.ID = id;
		MaxStats = maxStats;
		Items = items;
		// Sets each item's Type to this group's id, so every entry in items must be non-null.
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Type = id;
		}
	}

	public bool TryGet(int id, out T info)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			if (Items[i].ID == id)
			{
				info = Items[i];
				return true;
			}
		}
		// If no item matches, this returns false and sets info to null; if several items share an
		// ID, the first one wins.
		info = null;
		return false;
	}

	public T Get(int id)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			if (Items[i].ID == id)
			{
				return Items[i];
			}
		}
		// A missing ID returns null, and ViewStats(int) passes that null on to the abstract
		// overload.
		return null;
	}

	public Stats[] ViewStats(int id)
	{
		return ViewStats(Get(id));
	}

	public abstract Stats[] ViewStats(T info);
}
