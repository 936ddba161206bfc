/*
 * Turns each mission state change into a TaskParams that holds the mission type's name and a
 * TaskDefStates value, then raises the static ChangeState with it by reference. States other than
 * Start, Cancel, Complete and Fail raise nothing.
 */
using SOLTAZO;
using UnityEngine;

public class SOLTAZOChangeDelegate : MonoBehaviour
{
	public bool BindOnStart = true;

	/// <summary>
	/// Starting from an empty delegate lets ChangeState be invoked without a null check, and
	/// OnDestroy restores it.
	/// </summary>
	public static event SOLTAZOWrapper ChangeState = delegate(ref TaskParams prms) { };
	private TaskParams taskParams;

	void Start()
	{
		Bind (BindOnStart);
	}

	void OnDestroy()
	{
		Bind (false);
		ChangeState = delegate(ref TaskParams prms) { };
	}

	public void Bind(bool state)
	{
		// Removing first stops repeated Bind(true) calls from subscribing twice.
		SOLTAZOMissionControl.MissionChangeState -= OnMissionStateChange;
		if (state)
		{
			SOLTAZOMissionControl.MissionChangeState += OnMissionStateChange;
		}
	}

	private void OnMissionStateChange(SOLTAZOMissionInfo info)
	{
		switch (info.State)
		{
			case SOLTAZOMissionState.Start:
				taskParams.Set(info.TypeMission.ToString(), TaskDefStates.START);
				break;
			case SOLTAZOMissionState.Cancel:
				taskParams.Set(info.TypeMission.ToString(), TaskDefStates.CANCEL);
				break;
			case SOLTAZOMissionState.Complete:
				taskParams.Set(info.TypeMission.ToString(), TaskDefStates.COMPLETE);
				break;
			case SOLTAZOMissionState.Fail:
				taskParams.Set(info.TypeMission.ToString(), TaskDefStates.FAIL);
				break;
			default:
				return;
		}

		// Passed by ref, so a handler can change the reused taskParams field itself.
		ChangeState (ref taskParams);
	}

	public delegate void SOLTAZOWrapper(ref TaskParams prms);
}
