/// <summary>
/// How a cover point shields: tall cover to lean out left, right or both ways, or low cover.
/// </summary>
public enum CoverType
{
    TALL_L,
    TALL_R,
    TALL_B,
    LOW
}
