/*
 * Builds the static clothing catalog from two categories: masks in the head slot and costumes in
 * the body slot. Their items are also collected into one flat item list. Init fills both lists and
 * asks the base class to load game and model prefabs for each group from that group's own folders.
 * ViewStats and the typed SubtypeByType wrap the base lookups, turning a clothing kind into its
 * info, its category and its stats.
 */
using System;
using System.Collections.Generic;

public class ClothStaticData : TemplateStaticData<ClothInfo, ClothData>
{
    /// <summary>
    /// Each count is the number of values in its enum; CountKinds and CountSubtypes size the lists
    /// in Init, and CountTypePrefabs goes to the base constructor.
    /// </summary>
    public static readonly int CountKinds = Enum.GetValues(typeof (ClothKinds)).Length;
    public static readonly int CountSubtypes = Enum.GetValues(typeof (ClothesSubTypes)).Length;
    public static readonly int CountSlotType = Enum.GetValues(typeof (ClothesSlotType)).Length;
    public static readonly int CountTypePrefabs = Enum.GetValues(typeof (TypePrefab)).Length;

    public ClothStaticData()
      : base(ClothStaticData.CountTypePrefabs)
    {
    }

    protected override void Init(out List<ClothInfo> itemsList, out List<ClothData> categoryList)
    {
      itemsList = new List<ClothInfo>(ClothStaticData.CountKinds);
      categoryList = new List<ClothData>(ClothStaticData.CountSubtypes);
      ClothesSlotType maskSlot = ClothesSlotType.HEAD;
      // Each category gets its subtype as ID, a template ClothInfo that carries only the slot (its
      // ID stays int.MinValue), and its items; all four masks use the head slot.
      ClothData masks = new ClothData((int)ClothesSubTypes.MASKS, new ClothInfo(maskSlot), new ClothInfo[4]
      {
        new ClothInfo(maskSlot, (int)ClothKinds.JasonD)
        {
          Name = "Jason D"
        },
        new ClothInfo(maskSlot, (int)ClothKinds.WildTiger)
        {
          Name = "Wild Tiger"
        },
        new ClothInfo(maskSlot, (int)ClothKinds.Panda)
        {
          Name = "Panda"
        },
        new ClothInfo(maskSlot, (int)ClothKinds.Grin)
        {
          Name = "Grin"
        }
      })
      {
        // The Russian name is used when StaticData.RUL is set.
        Name = StaticData.RUL ? "Маски" : "Masks"
      };
      categoryList.Add(masks);
      itemsList.AddRange(masks.Items);
      // Called while itemsList holds only the four masks, so the head folders are matched against
      // masks alone.
      this.InitPrefabs((int)TypePrefab.Game, itemsList, "Clothes/Game/Head/");
      this.InitPrefabs((int)TypePrefab.Model, itemsList, "Clothes/Models/Head/");
      ClothesSlotType costumeSlot = ClothesSlotType.BODY;
      // Ten costumes in the body slot; Gloomy Knight is the only one flagged as a cap.
      ClothData costumes = new ClothData((int)ClothesSubTypes.COSTUME, new ClothInfo(costumeSlot), new ClothInfo[10]
      {
        new ClothInfo(costumeSlot, (int)ClothKinds.CountryBoy)
        {
          Name = "Country Boy"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.DangerBoy)
        {
          Name = "Danger Boy"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.GloomyKnight, isCap: true)
        {
          Name = "Gloomy Knight"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.LivingPool)
        {
          Name = "Living Pool"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.MisterBadShot)
        {
          Name = "Mister BadShot"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.StickyMan)
        {
          Name = "Sticky Man"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.SportIsMyLife)
        {
          Name = "Sport Is My Life"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.BikerStyle)
        {
          Name = "Biker Style"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.MisterClassic)
        {
          Name = "Mister Classic"
        },
        new ClothInfo(costumeSlot, (int)ClothKinds.Worker)
        {
          Name = "Worker"
        }
      })
      {
        Name = StaticData.RUL ? "Костюмы" : "Costumes"
      };
      categoryList.Add(costumes);
      itemsList.AddRange(costumes.Items);
      // By now itemsList also holds the masks, so a copy holding only the costume items is handed
      // to the body folders.
      List<ClothInfo> initObjects = new List<ClothInfo>(costumes.Items);
      this.InitPrefabs((int)TypePrefab.Model, initObjects, "Clothes/Models/Body/");
      this.InitPrefabs((int)TypePrefab.Game, initObjects, "Clothes/Game/Body/");
    }

    public Stats[] ViewStats(ClothKinds elem)
    {
      ClothInfo info = this.GetInfo((int) elem);
      // The info's Type selects its category, which then computes the stats for that info.
      return this.GetData(info.Type).ViewStats(info);
    }

    public bool SubtypeByType(ClothKinds kind, out ClothesSubTypes subType)
    {
      int subTypeID;
      bool found = base.SubtypeByType((int) kind, out subTypeID);
      // The cast runs even when the lookup fails, so subType is meaningful only when the returned
      // flag is true.
      subType = (ClothesSubTypes) subTypeID;
      return found;
    }
}
