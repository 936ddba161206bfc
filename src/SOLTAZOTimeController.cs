/*
 * Runs a single countdown coroutine over a TimeSpan, either in scaled game time or in unscaled
 * real time. Listeners get TimedEvent after each elapsed second and TimerEnd when it stops. Awake
 * must run first, because it creates the static StringBuilder used by TimeToString and the
 * one-second wait.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;

public class SOLTAZOTimeController : MonoBehaviour {

	public static SOLTAZOTimeController I;
	public event UnityEngine.Events.UnityAction<TimeSpan> 	TimedEvent;
	public event UnityEngine.Events.UnityAction	 			TimerEnd;

	private TimeSpan 	tsSec 			= new TimeSpan (0, 0, 1);
	private Coroutine 	activeTimer;
	private WaitForSeconds		sec;
	private static StringBuilder sb;
	
	public bool Stop;
	TimeSpan ts;
	/// <summary>
	/// Formats minutes and seconds as "mm:ss", so 75 s gives "01:15". Hours are dropped, and zero
	/// or negative parts print "00". The shared builder is emptied before returning.
	/// </summary>
	public static string TimeToString(TimeSpan sp){
		if (sp.Minutes > 0) {
			if (sp.Minutes > 9) {
				sb.Append (sp.Minutes);
			} else {
				sb.Append ("0"). Append(sp.Minutes);
			}
		} else {
			sb.Append ("00");
		}
		sb.Append (":");
		if (sp.Seconds > 0) {
			if (sp.Seconds > 9) {
				sb.Append (sp.Seconds);
			} else {
				sb.Append ("0").Append(sp.Seconds);
			}
		} else {
			sb.Append("00");
		}
		string s = sb.ToString ();
		sb.Remove (0, sb.Length);
		return s;
	}
	private void Awake(){
		sb = new StringBuilder();
		I = this;
		sec = new WaitForSeconds (1);
	}
	public void ActivateTimer(TimeSpan newTs, bool realtime){
		// Any running countdown is stopped first, which also raises TimerEnd.
		DeactivateTimer ();
		ts = newTs;
		activeTimer = realtime ? StartCoroutine (TimePaceRealTime ()) : StartCoroutine (TimePace());
	}
	public void AddTimeToTimer (TimeSpan newTs){
		ts += newTs;
	}
	public void DeactivateTimer (){
		// TimerEnd is raised on every call, even when no countdown is running.
		if (TimerEnd!=null)
			TimerEnd ();
		if (activeTimer != null) {
			StopCoroutine (activeTimer);
		}
	}
	IEnumerator TimePace() {
		while(ts.TotalSeconds>0){
			yield return sec;
			// While Stop is set the loop keeps waiting without counting down.
			if (!Stop) {
				ts -= tsSec;
				if (TimedEvent != null)
					TimedEvent (ts);
			}
		}
		DeactivateTimer ();
	}
	IEnumerator TimePaceRealTime(){
		while(ts.TotalSeconds>0){
			float startTime = Time.realtimeSinceStartup;
			YieldInstruction yi = new WaitForEndOfFrame();

			// Waits about one unscaled second, frame by frame, then subtracts the real time
			// actually elapsed, for example 1.02 s, so the count does not drift with frame length.
			float timerS = 1;
			while(timerS > 0){
				yield return yi;
				timerS -= Time.unscaledDeltaTime;
			}
			if (!Stop) {
				ts -= TimeSpan.FromSeconds(Time.realtimeSinceStartup-startTime);
				if (TimedEvent != null)
					TimedEvent (ts);
			}
		}
		DeactivateTimer ();
	}
}
