/// <summary>
/// Aspect ratio choices 16:9 and 4:3. AR0 comes last, at value 2.
/// </summary>
public enum PlatformAR
{
	AR16_9,
	AR4_3,
	AR0
}
