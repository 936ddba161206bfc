/// <summary>
/// Callbacks for task start, fail, cancel, complete and error, each given TaskParams.
/// </summary>
public interface ITaskEventsHandler
{
	void OnStart(TaskParams prms);

	void OnFail(TaskParams prms);

	void OnCancel(TaskParams prms);

	void OnComplete(TaskParams prms);

	void OnError(TaskParams prms);
}
