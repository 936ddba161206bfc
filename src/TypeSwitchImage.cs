/// <summary>
/// What an image switch changes: nothing, the sprite, the color, or both.
/// </summary>
public enum TypeSwitchImage
{
	None,
	Sprite,
	Color,
	SpriteAndColor
}
