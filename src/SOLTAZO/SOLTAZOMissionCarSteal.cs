/*
 * Runs a car-theft mission. AddMission spawns a random vehicle at a car waypoint, marks it with an
 * icon and the checkpoint arrow, and hooks the vehicle, checkpoint, player and optional timer
 * events. The main checkpoint is switched on only while the player sits in that car, and entering
 * it calls CompleteMission. The car's death, the player's death or the timer reaching zero fail
 * the mission. EndMission unhooks these handlers, clears the arrow, forces the player out,
 * destroys the car and stops the timer.
 */
using UnityEngine;
using UnityEngine.Events;

using System;

using System.Collections.Generic;

namespace SOLTAZO {
	public class SOLTAZOMissionCarSteal : SOLTAZOMissionTemplate
	{
		private VehicleInfo curVeh = null;
		private IconFollower iconFollower;

		public SOLTAZOMissionCarSteal(SOLTAZOMissionInfo _info)
		{

			info = _info;
		}

		private void CreateAuto()
		{
			var pos = WaypointsCars.I.GetWaypoint ().position;
			// The car always spawns with a fixed yaw of 270 degrees.
			Quaternion q = new Quaternion();
			q.eulerAngles = new Vector3(0, 270, 0);

			curVeh = VehiclesMiscStaticData.CreateRandomVehicle (pos, q);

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
			WaypointsCars.I.MainCheckPoint.Enter += CompleteMission;
			PlayerController.I.VehicleControl.InVeh += EnterVehicle;
			PlayerController.I.VehicleControl.OutVeh += ExitVehicle;
			Player.Info.LifeControl.OnDeath+=PlayerIsDead;

			OnChange ();
		}

		private void PlayerIsDead(GameObject sender)
		{
			FailMission();
		}

		private void ExitVehicle(VehicleInfo sender)
		{
			// Leaving the mission car points the arrow and icon back at it and switches the main
			// checkpoint off until the player gets in again.
			if (sender == curVeh) {
				CheckPointArrow.Instance.AddTarget(curVeh.TF);

				WaypointsCars.I.InActiveMainCheckPoint ();
				iconFollower.gameObject.SetActive(true);
			}
		}

		private void EnterVehicle(VehicleInfo sender)
		{
			// Only entering the mission car counts. The arrow then stops pointing at the car and
			// the checkpoint is switched on.
			if (sender == curVeh) {
				CheckPointArrow.Instance.Remove(sender.transform);
				WaypointsCars.I.ActiveMainCheckPoint ();
				iconFollower.gameObject.SetActive(false);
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

			// The mission fails at zero or negative remaining time.
			if (info.CurrentTimer.TotalSeconds <= 0)
				FailMission ();
		}


		// For end
		protected override void EndMission()
		{
			if (curVeh!=null)
				curVeh.LifeControlVehicle.OnDeath -= CarDestroyed;
			CheckPointArrow.Instance.FullClear ();
			WaypointsCars.I.InActiveMainCheckPoint ();
			WaypointsCars.I.MainCheckPoint.Enter -= CompleteMission;
			PlayerController.I.VehicleControl.InVeh -= EnterVehicle;
			PlayerController.I.VehicleControl.OutVeh -= ExitVehicle;

			if (!TasksPanelUI.lockZone)
				BlackScreen.Instance.Hide (1f);

			PlayerController.I.VehicleControl.ForceGetOutOfVehicle (false);
			Player.Info.LifeControl.OnDeath-=PlayerIsDead;
			GameObject.Destroy (curVeh.GO);

			if (info.TypeMissionMod == SOLTAZOTypeMissionMod.Timed)
			{
				SOLTAZOTimeController.I.DeactivateTimer ();
				SOLTAZOTimeController.I.TimedEvent -= ChangeTime;
			}
		}
	}
}
