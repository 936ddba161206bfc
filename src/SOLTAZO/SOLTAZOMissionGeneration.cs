/*
 * Builds a random side mission: GetInfo rolls a difficulty from 2 to 6 and derives from it the
 * target count, time limit, reward and Russian or English text for the given mission type. Kill
 * missions are checked with the predicates from GetConditionsPeopleKilling or
 * GetConditionsRampage, which must get the same difficulty that GetInfo stored so the cops-only
 * rule matches the text.
 */
using System;
using UnityEngine;

namespace SOLTAZO
{
	/// <summary>
	/// Builds side missions. A mission's difficulty (2 to 6, kept as its ID) sets its target,
	/// time and reward; for kill missions it also sets who must be killed: from difficulty 5 on,
	/// only cops count.
	/// </summary>
	public static class SOLTAZOMissionGeneration
	{
		private const int MinDifficulty = 2;
		private const int MaxDifficulty = 6;
		private const int CopsDifficulty = 5;

		public static SOLTAZOMissionInfo GetInfo(SOLTAZOTypeMission type, int IDgiver)
		{
			// Unity's integer Range excludes its upper bound, hence the +1 that makes 6 possible.
			int diff = UnityEngine.Random.Range(MinDifficulty, MaxDifficulty + 1);
			bool ru = StaticData.RUL;

			SOLTAZOMissionInfo info = new SOLTAZOMissionInfo();
			info.ID = diff;
			info.Difficulty = diff;
			info.GiverID = IDgiver;
			info.TypeMission = type;
			info.TypeMissionMod = SOLTAZOTypeMissionMod.Timed;
			info.State = SOLTAZOMissionState.None;
			info.TargetCount = 1;

			switch (type)
			{
			case SOLTAZOTypeMission.KillingPeople:
			case SOLTAZOTypeMission.CrushTruck:
				info.icon = (int)(type == SOLTAZOTypeMission.CrushTruck ? SOLTAZOIconMission.CrushTruck : SOLTAZOIconMission.Kill);
				info.TargetCount = diff;
				// The time limit grows with the kill count: difficulty 5 gives 5 kills in 160
				// seconds.
				info.TargetTimer = TimeSpan.FromSeconds(60 + 20 * diff);
				bool cops = diff >= CopsDifficulty;
				info.Name = ru ? "Зачистка" : "Hit job";
				info.Description = ru
					? "Убей " + (cops ? "полицейских" : "людей") + ": " + info.TargetCount
					: "Kill " + info.TargetCount + (cops ? " cops" : " people");
				break;
			case SOLTAZOTypeMission.StealingCars:
				info.icon = (int)SOLTAZOIconMission.Car;
				// Harder thefts get less time: 240 seconds at difficulty 2, 120 at difficulty 6.
				info.TargetTimer = TimeSpan.FromSeconds(300 - 30 * diff);
				info.Name = ru ? "Угон" : "Car theft";
				info.Description = ru ? "Угони машину и доставь её в точку" : "Steal the car and deliver it to the point";
				break;
			case SOLTAZOTypeMission.Survival:
				info.icon = (int)SOLTAZOIconMission.Cops;
				// The wanted level to survive is capped at the police star count.
				info.TargetCount = Mathf.Min(diff, ControllerMiscPolice.StarsCount);
				info.TargetTimer = TimeSpan.FromSeconds(30 + 15 * diff);
				info.Name = ru ? "Выживание" : "Survival";
				info.Description = ru ? "Продержись с розыском " + info.TargetCount : "Survive with a wanted level of " + info.TargetCount;
				break;
			case SOLTAZOTypeMission.Courier:
				info.icon = (int)SOLTAZOIconMission.Courier;
				// Runs from 36 seconds at difficulty 2 down to 28 at difficulty 6.
				info.TargetTimer = TimeSpan.FromSeconds(40 - 2 * diff);
				info.Name = ru ? "Курьер" : "Courier";
				info.Description = ru ? "Проедь все контрольные точки" : "Drive through every checkpoint";
				break;
			case SOLTAZOTypeMission.Rampage:
				info.icon = (int)SOLTAZOIconMission.Kill;
				// Difficulty 4 asks for 12 kills within the fixed 90 seconds.
				info.TargetCount = 3 * diff;
				info.TargetTimer = TimeSpan.FromSeconds(90);
				info.Name = ru ? "Беспредел" : "Rampage";
				info.Description = ru ? "Убей людей: " + info.TargetCount : "Kill " + info.TargetCount + " people";
				break;
			case SOLTAZOTypeMission.AutoRace:
			case SOLTAZOTypeMission.MotoRace:
				info.icon = (int)SOLTAZOIconMission.Race;
				// Races carry no time limit.
				info.TypeMissionMod = SOLTAZOTypeMissionMod.None;
				info.TargetTimer = TimeSpan.Zero;
				info.Name = ru ? "Гонка" : "Race";
				info.Description = ru ? "Приди первым" : "Finish first";
				break;
			}

			info.CurrentTimer = info.TargetTimer;
			// Difficulty 5 pays 2500 money and 1 gem, and difficulty 6 pays 3000 money and 2 gems;
			// below 5 there are no gems.
			info.Reward.Add("money", 500 * diff);
			if (diff >= CopsDifficulty)
				info.Reward.Add("gems", diff - CopsDifficulty + 1);
			return info;
		}

		/// <summary>
		/// Kills by the player; from difficulty 5 on only cops count.
		/// </summary>
		public static Predicate<InfoAboutDeathUnit> GetConditionsPeopleKilling(int difficulty)
		{
			if (difficulty >= CopsDifficulty)
				return unit => KilledByPlayer(unit) && IsCop(unit.Victim);
			return KilledByPlayer;
		}

		public static Predicate<InfoAboutDeathUnit> GetConditionsRampage()
		{
			return KilledByPlayer;
		}

		private static bool KilledByPlayer(InfoAboutDeathUnit unit)
		{
			// Counts only kills made by the Player-tagged object, of a victim that is not itself
			// tagged Player.
			return unit.Killer != null && unit.Killer.tag == "Player" && unit.Victim != null && unit.Victim.tag != "Player";
		}

		private static bool IsCop(GameObject victim)
		{
			// The victim may be a child object, so the AI is searched for up the hierarchy; an
			// object without it is not a cop.
			NPC_HumanAI_Townspeople npc = victim.GetComponentInParent<NPC_HumanAI_Townspeople>();
			return npc != null && npc.IsCop;
		}
	}
}
