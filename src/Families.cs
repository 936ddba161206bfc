/// <summary>
/// A family of families: each element family holds the items of one type, and switcher gives the
/// type of an item's id.
/// </summary>
public abstract class Families<TFamily, TInfo> : ObjectsFamily<TFamily> where TFamily : ObjectsFamily<TInfo>
{
    public readonly int ID;
    protected ISwitcherIDs switcher;

    public Families(int type, DefferedTableObject<TFamily> deffered, IIDTranslation translation, int capacity = 5)
        : base(null, capacity)
    {
        ID = type;
    }
}
