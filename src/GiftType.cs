/// <summary>
/// Gift kinds, from health, armor and ammo through money to a tank.
/// </summary>
public enum GiftType {
    HEALTH,
    ARMOR,
    AMMO,
    COP_STARS,
    UNIQUE_CAR,
    UNIQUE_GUN,
    HULK_GLOVES,
    MONEY,
    TANK
}
