/// <summary>
/// Maps one id to another, giving the result through an out parameter and returning a bool.
/// </summary>
public interface ISwitcherIDs
{
	bool OneIdToOtherId(int id, out int otherID);
}
