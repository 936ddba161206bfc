/// <summary>
/// String constants for the player and wreck tags and for concrete, metal and wood.
/// </summary>
public class TagsData
{
    public const string PlayerTag = "Player";
    public const string WreckTag = "Wreck";
    public const string Concrete = "Concrete";
    public const string Metal = "Metal";
    public const string Wood = "Wood";
}
