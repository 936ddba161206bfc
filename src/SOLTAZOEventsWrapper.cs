/*
 * Passes each ChangeState from SOLTAZOChangeDelegate to a TaskEventsDelegate. That delegate's
 * handler list is filled from child ITaskEventsHandler components at Start and through Registry.
 */
using System.Collections.Generic;
using SOLTAZO;
using UnityEngine;

public class SOLTAZOEventsWrapper : MonoBehaviour
{
	public bool BindOnStart = true;
	[Header ("Скорее оптимизирующий параметр")]
	public int HandlersCapacity = 5;

	public bool IncludeInactive = false;
	public bool TakeHandlersFromChilds = true;

	// for contains
	private TaskEventsDelegate delegates;

	void Awake()
	{
		// Created in Awake so it exists before Start binds to it.
		delegates = new TaskEventsDelegate (HandlersCapacity);
	}

	void Start()
	{
		Bind (BindOnStart);

		if (TakeHandlersFromChilds)
			GetThisHandlers ();
	}

	private void GetThisHandlers()
	{
		delegates.Handlers.AddRange(GetComponentsInChildren<ITaskEventsHandler> (IncludeInactive));
	}

	public void Registry(ITaskEventsHandler handler, bool reg = true)
	{
		if (handler == null)
			return;

		if (reg)
		{
			delegates.Handlers.Add (handler);
		} else
		{
			delegates.Handlers.Remove (handler);
		}
	}

	public void Bind(bool state)
	{
		// Removing first prevents a double subscription when Bind(true) is called again.
		SOLTAZOChangeDelegate.ChangeState -= delegates.Set;
		if (state) {
			SOLTAZOChangeDelegate.ChangeState += delegates.Set;
		}
	}

}
