/// <summary>
/// ByTime bonuses sit in the timed containers, InMoment bonuses in the quick ones.
/// </summary>
public enum BonusType
{
    ByTime,
    InMoment
}
