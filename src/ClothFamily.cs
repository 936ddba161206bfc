/// <summary>
/// Holds one cloth category: ClothInfo entries fetched from the static cloth data by ID, plus the
/// ID of the currently chosen entry. The choice starts at defCurrent, which is -1 by default, and
/// can only move to IDs the family already holds.
/// </summary>
public sealed class ClothFamily : ImprovedObjectsFamily<ClothInfo>, IGenericPoolByIntID<ClothInfo>, IGetElementByID<int, ClothInfo>, IReturnElementByID<int, ClothInfo>
{
    private int curChooseType;
    public ClothFamily(int type, int defCurrent = -1, int capacity = 5)
      : base(type, null, capacity)
    {
      this.ObjectModule = this;
      this.curChooseType = defCurrent;
    }

    public int CurrentChooseType => this.curChooseType;

    public bool ChangeCurrentChooseType(int id)
    {
      int index;
      // Passing -1 clears the choice and returns false, the same result as an ID that is not
      // found; an unknown ID leaves the current choice unchanged.
      if (id == -1)
      {
        this.curChooseType = id;
        return false;
      }
      bool found = this.GetIndexByID(id, out index);
      if (found)
        this.curChooseType = id;
      return found;
    }

    protected override bool CheckID(int id, ClothInfo obj) => obj.ID == id;

    public void Return(ClothInfo obj)
    {
    }

    public bool Get(int id, out ClothInfo obj)
    {
      obj = StaticDataObjects.Clothes.GetInfo(id);
      return obj != null;
    }
}
