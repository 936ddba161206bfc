/// <summary>
/// Translates an element's id to the id of its table; a family given none uses the ids as they are.
/// </summary>
public interface IIDTranslation
{
}
