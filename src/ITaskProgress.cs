/// <summary>
/// A mission made of parts: its parts report to it, and T is the data they share.
/// </summary>
public interface ITaskProgress<T>
{
    void TaskComplete();
    void TaskFail();
}
