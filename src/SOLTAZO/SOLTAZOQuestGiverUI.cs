/*
 * Drives the quest giver panel. It shows either the mission offer or a wait countdown, based on
 * the giver's state. In the Wait state it subscribes Show to SOLTAZOQuestGiverControl.Change and
 * runs a real-time countdown through SOLTAZOTimeController. OnTimerEnd and Hide undo those
 * subscriptions. Accepting or cancelling forwards to SOLTAZOQuestGiverControl and then hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SOLTAZO;
using System;

namespace SOLTAZO {
	public class SOLTAZOQuestGiverUI : IPanelElementUI{
		public static SOLTAZOQuestGiverUI I;
		[SerializeField] private GameObject		PanelSOLTAZOQuestGiverUI		= null;
		[SerializeField] private GameObject		PanelAvailable				= null;
		[SerializeField] private GameObject		PanelNotAvailable			= null;

		public Text						Name						= null;
		public Text 					Description 				= null;
		public Text 					Timer 						= null;
		public Text						Count 						= null;
		public Image 					CurrentFaceQuestGiver 		= null;
		public Image 					MissionIcon 				= null;
		public Image					MissionIcon1				= null;
		public Image					MissionIcon2				= null;
		public Text[]					RewardText 					= null;
		public Text						TimerWait					= null;

		
		public static bool Can{
			get { return I!=null && I.gameObject!=null;}
		}
		
		public void Show (SOLTAZOQuestGiverInfo info) {
			Active (true);
			// Removed first so that the re-subscription in the Wait branch never stacks duplicate
			// handlers.
			SOLTAZOQuestGiverControl.Change -= Show;
			// DeactivateTimer raises TimerEnd, which runs OnTimerEnd if a previous countdown was
			// still subscribed.
			SOLTAZOTimeController.I.DeactivateTimer ();
			if (!PanelSOLTAZOQuestGiverUI.activeSelf) {
				PanelSOLTAZOQuestGiverUI.SetActive (true);
			}

			switch(info.State){
			case SOLTAZOQuestGiverState.Ready:
				if (PanelNotAvailable.activeSelf) {
					PanelNotAvailable.SetActive (false);
				}
				if (!PanelAvailable.activeSelf) {
					PanelAvailable.SetActive (true);
				}
				SOLTAZOMissionInfo mission = info.MissionInfo;

				MissionIcon.sprite = IconsData.GetSpriteIconFormID (mission.icon);
				MissionIcon1.sprite = IconsData.GetSpriteIconFormID (mission.icon);
				CurrentFaceQuestGiver.sprite = info.FaceImage;

				Name.text = mission.Name;
				Description.text = mission.Description;

				if (mission.TargetTimer == TimeSpan.Zero) {
					Timer.text = StaticData.RUL ? "Не ограничено" : "Not limited";
				} else {
					Timer.text = mission.TargetTimer.ToString ();
				}

				Count.text = mission.TargetCount.ToString ();
				if (mission.TypeMission == SOLTAZOTypeMission.AutoRace  || mission.TypeMission == SOLTAZOTypeMission.MotoRace) {
					// Race missions show a lap count instead, so Difficulty 4 shows 3.
					Count.text = (mission.Difficulty/2+1).ToString ();
				}
				int cur = 0;
				// Fills one text per reward key in dictionary enumeration order, so RewardText
				// needs at least as many entries as there are rewards. Leftover texts are hidden
				// below.
				foreach (string rew in mission.Reward.Rewards.Keys) {
					Text curText = RewardText[cur++];
					if (!curText.gameObject.activeSelf) {
						curText.gameObject.SetActive (true);
					}
					curText.text = "+"+mission.Reward.Rewards [rew].ToString (); 
				}
				for (; cur < RewardText.Length; cur++) {
					if (RewardText [cur].gameObject.activeSelf) {
						RewardText [cur].gameObject.SetActive (false);
					}
				}
				break;
			case SOLTAZOQuestGiverState.Wait:
				SOLTAZOQuestGiverControl.Change += Show;
				// Remaining ticks are the delay minus the time elapsed since BeginTimeDelay. For
				// example, SecondsDelay 60 begun 20 s ago leaves 40 s. If nothing remains, no
				// countdown starts.
				long dur = TimeSpan.FromSeconds (info.SecondsDelay).Ticks - (DateTime.UtcNow.Ticks - info.BeginTimeDelay.Ticks);
				if (dur > 0) {
					TimeSpan ts = new TimeSpan(dur);
					OnChangeTime (ts);
					SOLTAZOTimeController.I.ActivateTimer (ts, true);
					SOLTAZOTimeController.I.TimedEvent += OnChangeTime;
					SOLTAZOTimeController.I.TimerEnd += OnTimerEnd;
				}
				MissionIcon2.sprite = IconsData.GetSpriteIconFormID (info.MissionInfo.icon);
				if (!PanelNotAvailable.activeSelf) {
					PanelNotAvailable.SetActive (true);
				}
				if (PanelAvailable.activeSelf) {
					PanelAvailable.SetActive (false);
				}
				break;
			}
		}
		/// <summary>
		/// Removes the countdown handlers and shows 00:00.
		/// </summary>
		void OnTimerEnd(){
			SOLTAZOTimeController.I.TimedEvent -= OnChangeTime;
			SOLTAZOTimeController.I.TimerEnd -= OnTimerEnd;
			TimerWait.text = SOLTAZOTimeController.TimeToString (TimeSpan.Zero);
		}
		void OnChangeTime (TimeSpan ts){
			TimerWait.text = SOLTAZOTimeController.TimeToString (ts);
		}
		
		public void Hide(){
			// The timer is only stopped when the wait panel was showing, the only state that
			// starts one.
			if (PanelNotAvailable.activeSelf) {
				SOLTAZOTimeController.I.DeactivateTimer ();
				SOLTAZOQuestGiverControl.Change -= Show;
			}
			if (PanelSOLTAZOQuestGiverUI.activeSelf) {
				PanelSOLTAZOQuestGiverUI.SetActive (false);
			}
			Active (false);
		}
		
		private void Awake () {
			I = this;
		}

		public void AcceptMission () {
			SOLTAZOQuestGiverControl.AcceptMission ();
			Hide ();
		}
		
		public void CancelMission () {
			SOLTAZOQuestGiverControl.CancelMission ();
			Hide ();
		}
	}
}
