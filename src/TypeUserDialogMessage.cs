/// <summary>
/// Dialog message layout: Empty, which is the default, or WithImage.
/// </summary>
public enum TypeUserDialogMessage
{
	Empty,
	WithImage
}
