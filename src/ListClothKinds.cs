/// <summary>
/// Clothing kinds numbered 0 to 13 by declaration order, as the trailing comments record, plus
/// enums for clothing slots and subtypes.
/// </summary>
public enum ClothKinds {
    JasonD,//0
    WildTiger, //1
    Grin, //2
    Panda, //3
    CountryBoy, //4
    DangerBoy, //5
    MisterClassic, //6
    SportIsMyLife, //7
    BikerStyle, //8
    GloomyKnight, //9
    LivingPool, //10
    MisterBadShot, //11
    StickyMan, //12
    Worker //13
}

public enum ClothesSlotType {
    HEAD,
    BODY,
    ARMS,
    LEGS,
    LEFTHAND,
    RIGHTHAND,
    BACK
}

public enum ClothesSubTypes {
    COSTUME,
    MASKS,
    SPECIAL
}
