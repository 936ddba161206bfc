/// <summary>
/// Supplies the array of data categories for a selection.
/// </summary>
public interface ISelectionCategoryItems
{
	DataCategory[] GetCategories();
}
