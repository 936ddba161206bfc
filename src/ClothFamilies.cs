/// <summary>
/// A pool of cloth families keyed by integer ID. Each Get builds a new ClothFamily for the
/// requested ID, and Return keeps nothing. IDs are mapped to category IDs through the static cloth
/// data.
/// </summary>
public sealed class ClothFamilies : Families<ClothFamily, ClothInfo>, IGenericPoolByIntID<ClothFamily>, ISwitcherIDs, IGetElementByID<int, ClothFamily>, IReturnElementByID<int, ClothFamily>
{
    public ClothFamilies(int capacity = 5)
      : base(2, null, null, capacity)
    {
      this.ObjectModule = this;
      this.switcher = this;
    }

    protected override bool CheckID(int id, ClothFamily obj) => obj.ID == id;

    public void Return(ClothFamily obj)
    {
    }

    public bool Get(int id, out ClothFamily obj)
    {
      obj = new ClothFamily(id);
      return true;
    }

    public bool OneIdToOtherId(int id, out int otherID) => StaticDataObjects.Clothes.SubtypeByType(id, out otherID);
}
