/*
 * Runs a survival mission. The police star level is set to the mission's TargetCount and a
 * countdown starts. Reaching zero time completes the mission, and the player's death fails it.
 * EndMission unhooks the handlers and resets the stars to 0.
 */
using UnityEngine;
using UnityEngine.Events;

using System;


namespace SOLTAZO {
	public class SOLTAZOMissionChaosWalker : SOLTAZOMissionTemplate
	{
		public SOLTAZOMissionChaosWalker(SOLTAZOMissionInfo _info)
		{
			info = _info;
		}
		protected override void AddMission()
		{
			// For Timer
			SOLTAZOTimeController.I.ActivateTimer (info.CurrentTimer, false);
			SOLTAZOTimeController.I.TimedEvent += ChangeTime;

			Player.Info.LifeControl.OnDeath+=PlayerIsDead;

			ControllerMiscPolice.I.Stars=info.TargetCount;
			Debug.Log ("TODO: FREEZE STARS RESURRECTION");
			OnChange ();
		}

		private void ChangeTime(TimeSpan newTimer)
		{
			info.CurrentTimer = newTimer;
			OnChange ();


			// Here, unlike the car missions, time running out counts as success.
			if (info.CurrentTimer.TotalSeconds <= 0) {
				Debug.Log ("AA");
				CompleteMission ();}
		}


		// For end
		protected override void EndMission()
		{
			Player.Info.LifeControl.OnDeath-=PlayerIsDead;

			if (info.TypeMissionMod == SOLTAZOTypeMissionMod.Timed)
			{
				SOLTAZOTimeController.I.DeactivateTimer ();
				SOLTAZOTimeController.I.TimedEvent -= ChangeTime;
			}
			ControllerMiscPolice.I.Stars=0;
			Debug.Log ("TODO: FREEZE STARS RESURRECTION");
		}
			
		private void PlayerIsDead(GameObject sender)
		{
			FailMission();
		}
	}
}
