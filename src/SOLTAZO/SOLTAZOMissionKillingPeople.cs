using System;
using UnityEngine.Events;

namespace SOLTAZO
{
    public class SOLTAZOMissionKillingPeople : SOLTAZOMissionTemplate
    {
        /// <summary>
        /// Decides which deaths count toward the mission; it gets the victim and killer of each
        /// death.
        /// </summary>
        private Predicate<InfoAboutDeathUnit> ConditionsForKill;

        public SOLTAZOMissionKillingPeople(SOLTAZOMissionInfo _info, Predicate<InfoAboutDeathUnit> Conditions)
        {
            info = _info;
            ConditionsForKill = Conditions;
        }

        /// <summary>
        /// Runs for every death raised through Healther.GlobalDeath while the mission is active.
        /// Killer stays null when the damage has no owner, so the predicate must handle that.
        /// </summary>
        private void KillSecured(object sender, DamageArgs args)
        {
            InfoAboutDeathUnit infoAboutDeathUnit = new InfoAboutDeathUnit();
            infoAboutDeathUnit.Victim = (sender as UnityEngine.MonoBehaviour).gameObject;
            infoAboutDeathUnit.Killer = args.Owner == null ? null : args.Owner.GameObj;

            if (ConditionsForKill(infoAboutDeathUnit))
            {
                info.CurrentCount++;
                OnChange();

                // With TargetCount 3, the third matching kill brings CurrentCount to 3 and
                // completes the mission.
                if (info.CurrentCount >= info.TargetCount)
                {
                    CompleteMission();
                }
            }
        }

        /// <summary>
        /// The timer and its tick handler are hooked up only for timed missions. The closing
        /// OnChange publishes the starting state.
        /// </summary>
        protected override void AddMission()
        {
            if (info.TypeMissionMod == SOLTAZOTypeMissionMod.Timed)
            {
                SOLTAZOTimeController.I.ActivateTimer(info.CurrentTimer, false);
                SOLTAZOTimeController.I.TimedEvent += ChangeTime;
            }

            Healther.GlobalDeath += KillSecured;
            Player.Info.LifeControl.OnDeath += PlayerIsDead;

            OnChange();
        }

        /// <summary>
        /// Each timer tick stores the remaining time and reports it. The mission fails once no
        /// seconds remain.
        /// </summary>
        private void ChangeTime(TimeSpan newTimer)
        {
            info.CurrentTimer = newTimer;
            OnChange();

            if (info.CurrentTimer.TotalSeconds <= 0)
                FailMission();
        }


        /// <summary>
        /// Unsubscribes everything AddMission hooked up, so later deaths and ticks no longer reach
        /// this mission.
        /// </summary>
        protected override void EndMission()
        {
            Healther.GlobalDeath -= KillSecured;
            Player.Info.LifeControl.OnDeath -= PlayerIsDead;

            if (info.TypeMissionMod == SOLTAZOTypeMissionMod.Timed)
            {
                SOLTAZOTimeController.I.DeactivateTimer();
                SOLTAZOTimeController.I.TimedEvent -= ChangeTime;
            }
        }

        private void PlayerIsDead(UnityEngine.GameObject sender)
        {
            FailMission();
        }
    }
}
