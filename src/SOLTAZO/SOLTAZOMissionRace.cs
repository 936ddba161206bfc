/*
 * Sets up a race mission from the mission info and turns the race outcome into success or failure.
 * AddMission derives the lap count and the start setting from Difficulty, starts the race through
 * Steady, and listens for a win or an interruption. EndMission removes those handlers and hides
 * the black screen unless TasksPanelUI.lockZone is set.
 */
using UnityEngine;
namespace SOLTAZO {
	
	public class SOLTAZOMissionRace : SOLTAZOMissionTemplate {
		CategoryVehicle type;
		VehicleInfo curVeh;

		public SOLTAZOMissionRace (SOLTAZOMissionInfo _info, CategoryVehicle _type) {
			info = _info;
			type = _type;
		}
		protected override void AddMission () {
			// Even Difficulty gives 0 and odd gives 1, and a motorcycle adds 2. For example,
			// Difficulty 5 on a motorcycle gives diff 3 and 5/2 = 2 laps.
			int diff = info.Difficulty%2;
			if (type == CategoryVehicle.MOTORCYCLE) {
				diff+=2;
			}
			RaceController.I.Cicles = info.Difficulty/2;
			RaceController.I.Steady(diff);

			curVeh = RaceController.I.PlayerVeh.GetComponent<VehicleInfo>();
			RaceController.I.OnInterruptRace += Interrupt;
			RaceController.I.OnWin += Win;
			OnChange();
		}

		void Interrupt () {
			FailMission ();
		}
		void Win () {
			CompleteMission();
		}
		void PlayerIsDead (GameObject sender) {
			FailMission ();
		}
		void CarDestroyed (GameObject sender) {
			FailMission ();
		}
		/// <summary>
		/// Removing a handler that was never added is a no-op for C# events, so each unsubscription
		/// here is harmless on its own.
		/// </summary>
		protected override void EndMission () {
			RaceController.I.OnInterruptRace -= Interrupt;
			RaceController.I.OnWin -= Win;
			if (curVeh != null)
				curVeh.LifeControlVehicle.OnDeath -= CarDestroyed;
			if (!TasksPanelUI.lockZone) {
				BlackScreen.Instance.Hide(1);
			}
			Player.Info.LifeControl.OnDeath -= PlayerIsDead;
		}
	}
}
