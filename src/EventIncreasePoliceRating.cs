/// <summary>
/// Events with explicit values; None is 0 and CopKill the largest at 100.
/// </summary>
public enum EventIncreasePoliceRating {
    None,
    SimpleKill = 5,
    SimpleFire = 1,
    CopKill = 100,
    CopFire = 50
}
