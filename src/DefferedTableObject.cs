/// <summary>
/// A table of objects created on first use; a family given none creates its objects at once.
/// </summary>
public class DefferedTableObject<T>
{
}
