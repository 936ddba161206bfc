/// <summary>
/// One item a character drops: its kind, the amount range and the item id (a weapon kind for
/// weapons).
/// </summary>
public class CharacterDropInfo
{
    public CharacterDropType Type;
    public int MinCount;
    public int MaxCount;
    public int ID;

    public CharacterDropInfo(CharacterDropType type, int minCount, int maxCount, int id)
    {
        Type = type;
        MinCount = minCount;
        MaxCount = maxCount;
        ID = id;
    }
}
