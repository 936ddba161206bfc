/// <summary>
/// Two-way object category: VEHICLE is 0 and INTERACTIVE is 1.
/// </summary>
public enum GameObjectType {
    VEHICLE,
    INTERACTIVE
}
