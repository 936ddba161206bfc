/// <summary>
/// Model house statuses: Unavailable, Used or CanUse.
/// </summary>
public enum StatusModelHouse
{
    Unavailable,
    Used,
    CanUse
}
