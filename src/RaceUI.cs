/*
 * Shows the race HUD: the start countdown, the player's rank out of all racers, and the lap out of
 * Cicles. Start subscribes to RaceController events. OnStart then subscribes to
 * RaceState.ChangePos, which refreshes the texts. If no RaceController exists, nothing is
 * subscribed and the HUD stays idle.
 */
using System;
using SOLTAZO;
using UnityEngine;
using UnityEngine.UI;

public class RaceUI : MonoBehaviour {
	public Text 		Timer;
	public Text 		Position;
	public Text 		Laps;
	public GameObject 	InfoPanel;
	public GameObject 	CountdownPanel;

	private RaceState	RS;
	private bool		RaceNow;
	private	float		timer;
	RaceController 		rc;
	
	void Start () {
		rc = RaceController.I;
		if (rc == null) {
			return;
		}
		rc.OnStartRace 		+= OnStart;
		rc.TimeToStart		+= OnTimeToStart;
		rc.OnEndRace 		+= OnFinish;
		rc.OnWin			+= OnFinish;
		rc.OnInterruptRace	+= OnFinish;
	}	
	void OnStart () {
		InfoPanel.SetActive (true);
		RS = rc.GetComponent<RaceState> ();
		Timer.color = Color.white;
		RS.ChangePos += OnChange;
		SetStartUI ();
	}
	void Update () {
		// After "GO!", timer runs down from 1 second and hides the countdown panel once it drops
		// below zero.
		if (timer > 0) {
			timer-= TimeManager.TimeDeltaTime;
			if (timer < 0) {
				CountdownPanel.SetActive (false);
			}
		}
	}
	void OnTimeToStart (int time) {
		// Values 1–3 show the number. Any other value, such as 0, shows "GO!" and starts the
		// one-second hide timer.
		if (time > 0 && time < 4) {
			Timer.text = time.ToString ();
			CountdownPanel.SetActive (true);
		} else {
			Timer.text = "GO!";
			timer = 1;
		}
	}

	void OnChange () {
		Position.text = RS.curPosition.Rank.ToString () + "/" + (rc.NPCVehicles.Length + 1).ToString ();
		// Lap is zero-based in RaceState, so Lap 0 with Cicles 3 shows "1/3".
		Laps.text = (RS.curPosition.Lap + 1).ToString() + "/" + rc.Cicles.ToString();
		Timer.color = UnityEngine.Random.ColorHSV();
	}

	void OnFinish () {
		InfoPanel.SetActive (false);
	}
	void SetStartUI () {
		// Before the first update, the player is shown last, for example "4 / 4" with three NPCs.
		Position.text = (rc.NPCVehicles.Length + 1).ToString() + " / " + (rc.NPCVehicles.Length + 1).ToString();
		Laps.text = "1 / " + rc.Cicles.ToString();
	}
}
