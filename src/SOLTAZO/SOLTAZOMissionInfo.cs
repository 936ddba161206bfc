using System;

namespace SOLTAZO
{
	/// <summary>
	/// A side mission: what it is, who gives it, its reward, its target and timer, and its state.
	/// </summary>
	public class SOLTAZOMissionInfo
	{
		public int ID;
		public int icon;
		public string Name;
		public string Description;
		public string Giver;
		public int GiverID;
		public int Difficulty;

		public SOLTAZOTypeMission TypeMission;
		public SOLTAZOTypeMissionMod TypeMissionMod;
		public SOLTAZOMissionState State;

		public SOLTAZOReward Reward = new SOLTAZOReward();

		public int CurrentCount;
		public int TargetCount;

		public TimeSpan CurrentTimer;
		public TimeSpan TargetTimer;
	}
}
