/// <summary>
/// What a shop shows of a category.
/// </summary>
public class DataCategory
{
    public int ID;
    public string Name;
    public bool Available;
}
