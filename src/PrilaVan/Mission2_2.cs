/*
 * Drives a shootout mission against police: Start disables the wanted-star system, blocks the
 * bonus tank and starts the cover and shootout tutorials, while Update feeds the player's position
 * to the current waypoint on a timer. Completion raises PlayerKilled5Cop, failure through player
 * death raises PlayerDead, and both restore touch area, stars and tank before destroying the
 * object.
 */
using System;
using UnityEngine;

namespace PrilaVan
{
	// Cop Killing
	public class Mission2_2 : IMission
    {
		public static event Action PlayerDead;
		private DestinationData playerDestination = new DestinationData();
		/// Success killing 5 cops
        public static event Action PlayerKilled5Cop;

        void Start()
        {
            // Held true until StartMission ends, so Update waits for setup.
            IsMissionEnd = true;
            StartMission();
			// MaxStar 0 keeps the player from gaining a wanted level during the fight;
			// Missioncomplete restores it to StarsCount.
			ControllerMiscPolice.I.Stars = 0;
			ControllerMiscPolice.I.MaxStar = 0;
            BlockBonusTank(true);
            NewCoverSystem.Instance.RunToStart();
            Tutorial.NewShootoutTutorial.I.StartShootoutTutorial();
		}

		private void MissionFailed (GameObject obj)
		{
            if (MobileJoystick.I != null) MobileJoystick.I.enabled = true;
            OnMissionFaled(obj);
		}

		public void StartMission()
		{
			base.StartMission();
            OnCompleteMission += Missioncomplete;
			OnMissionFaled += o => Missioncomplete(false);
			PlayerController.I.ControlHealth.Healther.OnDeath += MissionFailed;
			
            TouchPad.I.ChangeTouchArea(1);
			IsMissionEnd = false;
		}
			
		public void Missioncomplete(bool sucsess)
		{
			if (sucsess)
			{
				if (PlayerKilled5Cop != null) PlayerKilled5Cop();
			}
			else
			{
				if (PlayerDead != null) PlayerDead();
			}

            TouchPad.I.ChangeTouchArea(0);
			IsMissionEnd = true;
			ClearTarget();

			ControllerMiscPolice.I.Stars = 0;
			ControllerMiscPolice.I.MaxStar = ControllerMiscPolice.StarsCount;

			PlayerController.I.ControlHealth.Healther.OnDeath -= MissionFailed;
			BlockBonusTank(false);
			Destroy(gameObject);
		}
		
		private void Update()
		{
			if(IsMissionEnd)
				return;
			
			if(m_CheckTimer.Tick())
			{
				SimpleWaypoint target = GetCurrentTarget();
				if(target != null)
				{
					target.Check(playerDestination.Set(PlayerController.I.PlayerTarget.TF.position));
				}
				
				m_CheckTimer.SetTimerToMax();
			}
		}
    }
}
