/// <summary>
/// Manager contract with a priority, an in-use flag and a manually called update.
/// </summary>
public interface IMyManager
{
	int Priority { get; }

	bool IsUsed { get; }

	void ManualUpdate();
}
