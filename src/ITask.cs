/// <summary>
/// A part of a mission, started with the mission that runs it.
/// </summary>
public interface ITask<T>
{
    void TaskStart(T task);
    void TaskBreak();
    void TaskRelease();
    int GetState();
}
