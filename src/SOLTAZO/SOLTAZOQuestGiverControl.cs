using System;
using System.Collections.Generic;

namespace SOLTAZO
{
	/// <summary>
	/// Between the quest givers, their offer panel and the mission hub: shows the offer of the
	/// giver the player walked into, starts the accepted mission and restarts it on request.
	/// </summary>
	public static class SOLTAZOQuestGiverControl
	{
		public static event Action<SOLTAZOQuestGiverInfo> Change;

		private static readonly List<SOLTAZOQuestGiver> givers = new List<SOLTAZOQuestGiver>();
		private static SOLTAZOQuestGiver offering;
		private static SOLTAZOMissionInfo accepted;

		public static void Register(SOLTAZOQuestGiver giver)
		{
			givers.Add(giver);
		}

		public static void Unregister(SOLTAZOQuestGiver giver)
		{
			givers.Remove(giver);
			if (offering == giver)
				offering = null;
			if (givers.Count == 0)
				Change = null;
		}

		/// <summary>
		/// Shows the giver's offer, unless a mission is already running.
		/// </summary>
		public static void Offer(SOLTAZOQuestGiver giver)
		{
			MissionTaskInfo running = new MissionTaskInfo();
			if (!SOLTAZOQuestGiverUI.Can || MiniKostilMissionController.I.HaveMission
				|| SOLTAZOMissionControl.GetTaskInfo(ref running))
				return;

			offering = giver;
			SOLTAZOQuestGiverUI.I.Show(giver.Info);
		}

		public static void Leave(SOLTAZOQuestGiver giver)
		{
			if (offering != giver)
				return;

			offering = null;
			if (SOLTAZOQuestGiverUI.Can)
				SOLTAZOQuestGiverUI.I.Hide();
		}

		public static void AcceptMission()
		{
			if (offering == null || offering.Info.State != SOLTAZOQuestGiverState.Ready)
				return;

			SOLTAZOQuestGiver giver = offering;
			offering = null;
			accepted = giver.Info.MissionInfo;
			giver.Wait();
			SOLTAZOMissionControl.StartMission(accepted);
		}

		public static void CancelMission()
		{
			offering = null;
		}

		/// <summary>
		/// Starts the last accepted mission again; the hub has cancelled it before.
		/// </summary>
		public static void RestartMission()
		{
			if (accepted != null)
				SOLTAZOMissionControl.StartMission(accepted);
		}

		public static void OnGiverChange(SOLTAZOQuestGiverInfo info)
		{
			if (Change != null)
				Change(info);
		}
	}
}
