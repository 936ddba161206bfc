/// <summary>
/// Plain data holder with one public integer field.
/// </summary>
public class BBBB
{
    public int K;
}
