/// <summary>
/// One entry of the task list.
/// </summary>
public class TasksModel
{
	public int ID;
	public string Description;
	public bool isComplete;
	public int Reward;
	public int Type;
}
