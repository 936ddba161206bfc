/*
 * Passes a task's state change to every registered handler in list order, calling the handler
 * method that matches the state.
 */
using System.Collections.Generic;

/// <summary>
/// Hands a task's state change to each handler's callback for that state.
/// </summary>
public class TaskEventsDelegate
{
	public List<ITaskEventsHandler> Handlers;

	public TaskEventsDelegate(int capacity)
	{
		Handlers = new List<ITaskEventsHandler>(capacity);
	}

	public void Set(ref TaskParams prms)
	{
		for (int i = 0; i < Handlers.Count; i++)
		{
			ITaskEventsHandler handler = Handlers[i];
			switch (prms.State)
			{
				case TaskDefStates.START:
					handler.OnStart(prms);
					break;
				case TaskDefStates.COMPLETE:
					handler.OnComplete(prms);
					break;
				case TaskDefStates.FAIL:
					handler.OnFail(prms);
					break;
				case TaskDefStates.CANCEL:
				// Cancelled and abandoned tasks both reach OnCancel.
				case TaskDefStates.ABANDONED:
					handler.OnCancel(prms);
					break;
				// Any other state goes to OnError.
				default:
					handler.OnError(prms);
					break;
			}
		}
	}
}
