/*
 * Runs a checkpoint course in a car. A random vehicle spawns at the main checkpoint's position,
 * and the checkpoint is active only while the player is in that car. Each checkpoint reached adds
 * time for the next leg, and the course's Finish event completes the mission. The car's death, the
 * player's death or the timer reaching zero fail it. EndMission unhooks all handlers, takes the
 * player out, destroys the car and stops the timer, then requests a new course.
 */
using UnityEngine;
using UnityEngine.Events;

using System;

using System.Collections.Generic;

namespace SOLTAZO {
	public class SOLTAZOMissionCheckPoints : SOLTAZOMissionTemplate
	{
		private VehicleInfo curVeh = null;
		private IconFollower iconFollower;

		public SOLTAZOMissionCheckPoints(SOLTAZOMissionInfo _info)
		{

			info = _info;
		}

		private void CreateAuto()
		{			
			var pos = CheckpointsCars.I.MainCheckPoint.transform.position;
			Quaternion q = new Quaternion();
			q.eulerAngles = new Vector3(0, 270, 0);
			
			curVeh = VehiclesMiscStaticData.CreateRandomVehicle (0, pos, q);

			var icon = GameObject.Instantiate(PrefabsData.Get("Icon")).transform;
			icon.localScale = Vector3.one * 30;
			iconFollower = icon.gameObject.GetComponent<IconFollower>();
			iconFollower.InitScr(curVeh.transform);

			if (curVeh.GO.activeSelf == false) curVeh.GO.SetActive (true);
		}
		protected override void AddMission()
		{
			// For Timer
			if (info.TypeMissionMod == SOLTAZOTypeMissionMod.Timed)
			{
				SOLTAZOTimeController.I.ActivateTimer (info.CurrentTimer, false);
				SOLTAZOTimeController.I.TimedEvent += ChangeTime;
			} 

			CreateAuto ();

			CheckPointArrow.Instance.AddTarget(curVeh.TF);

			curVeh.LifeControlVehicle.OnDeath += CarDestroyed;
			CheckpointsCars.I.MainCheckPoint.Enter += AddTime;
			CheckpointsCars.I.Finish += CompleteMission;
			PlayerController.I.VehicleControl.InVeh += EnterVeh;
			PlayerController.I.VehicleControl.OutVeh += ExitVeh;
			Player.Info.LifeControl.OnDeath+=PlayerIsDead;

			OnChange ();
		}

		private void AddTime()
		{
			// AddTime first unsubscribes itself and resubscribes only while the course is
			// unfinished. This keeps at most one handler attached, and none remains after the last
			// checkpoint.
			CheckpointsCars.I.MainCheckPoint.Enter -= AddTime;

			CheckpointsCars.I.ReachedActiveMainCheckPoint()	;
			// The bonus is truncated to whole seconds, so a next-leg time of 12.8 adds 12 seconds.
			SOLTAZOTimeController.I.AddTimeToTimer(new TimeSpan(0,0, (int)CheckpointsCars.I.GetTimeToNextCheckPoint()));

			if (!CheckpointsCars.I.IsFinish())
				CheckpointsCars.I.MainCheckPoint.Enter += AddTime;
		}

		private void PlayerIsDead(GameObject sender)
		{
			FailMission();
		}

		private void ExitVeh(VehicleInfo sender)
		{
			if (sender == curVeh) {
				// Leaving the car moves the arrow from the checkpoint back to the car and disables
				// the checkpoint until the player returns.
				CheckPointArrow.Instance.Remove(CheckpointsCars.I.MainCheckPoint.transform);
				CheckPointArrow.Instance.AddTarget(sender.TF);
				CheckpointsCars.I.DeactivateMainCheckPoint();
			}
		}

		private void EnterVeh(VehicleInfo sender)
		{
			if (sender == curVeh) {
				CheckPointArrow.Instance.Remove(sender.TF);
				CheckpointsCars.I.ActivateMainCheckPoint();
			}
		}

		private void CarDestroyed(GameObject sender)
		{
			FailMission ();
		}

		private void ChangeTime(TimeSpan newTimer)
		{			
			info.CurrentTimer = newTimer;
			OnChange ();

			if (info.CurrentTimer.TotalSeconds <= 0)
				FailMission ();
		}


		// For end
		protected override void EndMission()
		{
			if (curVeh != null)
				curVeh.LifeControlVehicle.OnDeath -= CarDestroyed;
			CheckPointArrow.Instance.FullClear ();
			CheckpointsCars.I.MainCheckPoint.Enter -= AddTime;
			CheckpointsCars.I.Finish -= CompleteMission;
			PlayerController.I.VehicleControl.InVeh -= EnterVeh;
			PlayerController.I.VehicleControl.OutVeh -= ExitVeh;

			if (!TasksPanelUI.lockZone)
				BlackScreen.Instance.Hide (1f);

			PlayerController.I.VehicleControl.GetOutOfVehicle ();
			Player.Info.LifeControl.OnDeath -= PlayerIsDead;
			if (curVeh != null && curVeh.GO != null)
				GameObject.Destroy (curVeh.GO);

			if (info.TypeMissionMod == SOLTAZOTypeMissionMod.Timed)
			{				
				SOLTAZOTimeController.I.DeactivateTimer ();
				SOLTAZOTimeController.I.TimedEvent -= ChangeTime;
			}
			// GetNewCourse runs after all other cleanup, whatever the outcome.
			CheckpointsCars.I.GetNewCourse();
		}
	}
}
