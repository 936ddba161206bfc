/// <summary>
/// A named float value.
/// </summary>
public class Stats
{
    public string Name;
    public float Value;
}
