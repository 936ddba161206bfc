/// <summary>
/// Exposes a Points value of type ValueInfo that can be read and written.
/// </summary>
public interface IPoints
{
	ValueInfo Points
	{
		get;
		set;
	}
}
