/// <summary>
/// Describes one clothing item: its main slot, any extra slots and a cap flag. Type always starts
/// at int.MinValue, and so does ID unless one is passed.
/// </summary>
public class ClothInfo : IdentifierClass
{
    public ClothesSlotType[] AdditionalSlots;
    public bool IsCap;
    public ClothesSlotType SlotType = ClothesSlotType.BODY;

    public ClothInfo(
      ClothesSlotType slotType,
      int id = int.MinValue,
      ClothesSlotType[] additionalSlots = null,
      bool isCap = false)
    {
      this.ID = id;
      this.Type = int.MinValue;
      this.SlotType = slotType;
      this.IsCap = isCap;
      // A null list becomes an empty array, so hasAdditionalSlots can read Length without a null
      // check.
      this.AdditionalSlots = additionalSlots == null ? new ClothesSlotType[0] : additionalSlots;
    }

    public bool hasAdditionalSlots() => this.AdditionalSlots.Length != 0;
}
