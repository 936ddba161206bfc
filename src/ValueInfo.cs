/// <summary>
/// A current value and its maximum.
/// </summary>
public struct ValueInfo
{
    public float Value;
    public float Max;

    public ValueInfo(float value, float max)
    {
        Value = value;
        Max = max;
    }
}
