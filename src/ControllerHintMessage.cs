/*
 * Shows one timed hint on a single UIUserDialogMessage panel, reached statically through the
 * instance stored in Awake. Registry checks its inputs and hands them to InnerRegistry, which
 * restarts the hide timer and passes the parameters to the panel. The HintTimer coroutine hides
 * the panel when its deadline passes. If the panel is switched off some other way, the OnActive
 * callback stops the pending timer.
 */
using UnityEngine;
using System.Collections;
using UserMessages;

public class ControllerHintMessage : MonoBehaviour
{
	#region public fields
	#endregion

	#region private fields
	static ControllerHintMessage I;
	[SerializeField]UIUserDialogMessage UI;
	Coroutine hintCoroutine;
	#endregion

	#region MonoBehaviour methods
	void Awake()
	{
		I = this;
	}
	
	void Start () 
	{
		UI.OnActive += OnActivity;
	}

	void OnActivity(int id, bool status)
	{
		if (!status && hintCoroutine != null)
			StopCoroutine(hintCoroutine);
	}
	#endregion

	public static bool Can
	{
		get	{return I != null && I.gameObject != null;}
	}

	public void HideHint()
	{
		if (hintCoroutine != null)
			StopCoroutine(hintCoroutine);
		if (UI)
			UI.Active(false);
	}

	public static void Registry(UserMessageUIParams prms, float timer = 5.0f)
	{
		if (prms == null)
			return;
		// A zero or negative timer falls back to the default, so a hint always hides on its own.
		if (timer <= 0) timer = 5.0f;

		if (Can)
			I.InnerRegistry(prms, timer);
	}

	void InnerRegistry(UserMessageUIParams prms, float timer)
	{
		// Stopping the old coroutine first means a new hint gets its full time and is not cut
		// short by the previous hint's deadline.
		if (hintCoroutine != null) 
			StopCoroutine(hintCoroutine);
		hintCoroutine = StartCoroutine(HintTimer(timer));
		if(UI)
			UI.SetParameters(prms);
	}

	IEnumerator HintTimer(float timer)
	{
		// Real time ignores Time.timeScale, so a paused or slowed game still hides the hint on
		// schedule.
		float hideTime = Time.realtimeSinceStartup + timer;
		while (Time.realtimeSinceStartup < hideTime)
		{
			yield return null;
		}
		UI.Active(false);
	}

	class HintInfo
	{
		public string Text;
		public float Timer;
		public HintInfo(string text, float timer)
		{
			Text = text;
			Timer = timer;
		}
	}
}
