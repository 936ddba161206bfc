/// <summary>
/// Button sprite styles Red, Green, Neutral and Unique, numbered 0 to 3.
/// </summary>
public enum TypeSpriteButton
{
	Red,
	Green,
	Neutral,
	Unique
}
