/// <summary>
/// Pair of integer ids: the main ID and the additional ADD_ID.
/// </summary>
public struct TypeData
{
	public int ID;

	public int ADD_ID;
}
