/// <summary>
/// The game's shared random source for effects and timings.
/// </summary>
public static class MasterScript
{
    public static System.Random rand = new System.Random();
}
