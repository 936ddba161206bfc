/*
 * A static hub that holds one running mission in a static field. StartMission builds the mission
 * class matching info.TypeMission, hooks its Change and ChangeState events, and starts it, and
 * those callbacks are re-raised through the static events here. When the state becomes Complete,
 * Fail or Cancel, the mission is dropped, the matching UI and reward are applied, the specific
 * event fires, and then MissionEnd fires. GetTaskInfo copies the running mission into a
 * MissionTaskInfo for display.
 */
using UnityEngine;
using UnityEngine.Events;

using System;

namespace SOLTAZO{
	public class SOLTAZOMissionControl : MonoBehaviour {


		/// <summary>
		/// Срабатывает при старте, что-то вроде Mission.MissionStart.Start(), не имеет отношения к нашей сфере.
		/// </summary>
		public static event System.Action<SOLTAZOMissionInfo> MissionStart;
		/// <summary>
		/// Срабатавает при обновлении прогресса, если таковой имеется.
		/// Если задание не Count, то срабатывает при старте и конце.
		/// </summary>
		public static event System.Action<SOLTAZOMissionInfo> MissionUpdate;
		/// <summary>
		/// Срабатывает при полном выполнении задания.
		/// </summary>
		public static event System.Action<SOLTAZOMissionInfo> MissionComplete;
		/// <summary>
		/// Срабатывает, если задание отменено.
		/// Можно сказать, оно не в счет.
		/// </summary>
		public static event System.Action MissionCancel;
		/// <summary>
		/// На случай, если потребуется, не является абсолютным синонимом отмены.
		/// </summary>
		public static event System.Action MissionFail;
		/// <summary>
		/// На случай, если потребуется, не является синонимом ни одного события.
		/// Срабатывает последним, вне зависимости от всего.
		/// </summary>
		public static event System.Action MissionEnd;
		/*
		 * Переменные для родительского класса
		 */
		private static OneShotMission mission = null;
		public static event System.Action<SOLTAZOMissionInfo> MissionChangeState;
		private static int giverID;

		private static SOLTAZOTypeMission missionType;

		public static event System.Action<int> MissionRestart;
		public static event System.Action MissionPreStart;

		void OnDestroy()
		{
			// Static fields and events outlive this component, so the mission and most events are
			// reset here.
			mission = null;
			MissionComplete = null;
			MissionUpdate = null;
			MissionStart = null;
			MissionEnd = null;
			MissionCancel = null;
			MissionFail = null;
			MissionChangeState = null;
		}
		/// <summary>
		/// Запрос информации о текущем задании.
		/// </summary>
		public static bool GetTaskInfo(ref MissionTaskInfo Info)
		{
			// Returns false and leaves Info untouched when no mission exists or its state is not
			// Start.
			if (mission != null)
			{
				var CurInfo = mission.Info; 

				if (CurInfo.State==SOLTAZOMissionState.Start)
				{
					Info.ID = CurInfo.ID;
					Info.icon = CurInfo.icon;
					Info.Name = CurInfo.Name;
					Info.Giver = CurInfo.Giver;
					// The giver is stored here, so RestartMission reports the giver from the
					// latest GetTaskInfo call.
					giverID = CurInfo.GiverID;
					Info.Description = CurInfo.Description;
					int rewardCount = CurInfo.Reward.Rewards.Count;
					Info.Reward = new string[rewardCount];

					if (rewardCount>0)
					{
						int i=0;
						// Reward amounts fill the array in the dictionary's enumeration order, one
						// string per key, without the key names.
						foreach (var key in CurInfo.Reward.Rewards.Keys)
						{
							Info.Reward[i] = CurInfo.Reward.Rewards[key].ToString(); 
							i++;
						}
					}

					// Progress is the fraction done, so 3 of 5 gives 0.6.
					Info.Progress = (float)CurInfo.CurrentCount / (float)CurInfo.TargetCount;

					Info.Timed = CurInfo.TypeMissionMod == SOLTAZOTypeMissionMod.Timed;
					if (CurInfo.TypeMissionMod == SOLTAZOTypeMissionMod.Timed)
					{
						Info.Timer = SOLTAZOTimeController.TimeToString(CurInfo.CurrentTimer);
						// A zero target yields 0 instead of dividing by zero. With 30 s left of
						// 120 s, the value is 0.25.
						Info.TimerProgress = CurInfo.TargetTimer.TotalSeconds == 0 ? 0 : (float)(CurInfo.CurrentTimer.TotalSeconds/CurInfo.TargetTimer.TotalSeconds);	
					}

					return true;
				}
				else
					return false;			
			}
			else
				return false;
		}
		/// <summary>
		/// Запуск задания.
		/// </summary>
		public static void StartMission(SOLTAZOMissionInfo info)
		{
			// MissionPreStart fires before the new mission object is created.
			if (MissionPreStart != null)
				MissionPreStart();

			switch (info.TypeMission)
			{
			case SOLTAZOTypeMission.KillingPeople:
				mission = new SOLTAZOMissionKillingPeople(info, SOLTAZOMissionGeneration.GetConditionsPeopleKilling(info.ID));
				break;
			// CrushTruck builds the same class as KillingPeople, with conditions generated from
			// the info's ID.
			case SOLTAZOTypeMission.CrushTruck:
				mission = new SOLTAZOMissionKillingPeople(info, SOLTAZOMissionGeneration.GetConditionsPeopleKilling(info.ID));
				break;
			case SOLTAZOTypeMission.StealingCars:
				mission = new SOLTAZOMissionCarSteal(info);
				break;
			case SOLTAZOTypeMission.Survival:
				mission = new SOLTAZOMissionChaosWalker(info);
				break;
			case SOLTAZOTypeMission.Courier:
				mission = new SOLTAZOMissionCheckPoints(info);
				break;
			case SOLTAZOTypeMission.Rampage:
				mission = new SOLTAZOMissionRampage(info);
				break;
			case SOLTAZOTypeMission.AutoRace:
				mission = new SOLTAZOMissionRace(info, CategoryVehicle.CAR);
				break;
			case SOLTAZOTypeMission.MotoRace:
				mission = new SOLTAZOMissionRace(info, CategoryVehicle.MOTORCYCLE);
				break;
			default:
				break;
			}
			// Handlers are attached before StartMission, so any Change or ChangeState raised while
			// starting already reaches them.
			mission.Change += OnChangeMission;
			mission.ChangeState += OnChangeMissionState;

			mission.StartMission ();
		}

		public static void RestartMission()
		{
			// The current mission is cancelled before MissionRestart receives the stored giver ID
			// and the quest giver control restarts.
			mission.CancelMission();
			if (MissionRestart != null)
				MissionRestart(giverID);
			SOLTAZOQuestGiverControl.RestartMission();
		}

		public static void CancelMission()
		{
			mission.CancelMission();
		}


		// for multicast
		private static void OnChangeMission()
		{
			// Change events are ignored once RemoveMission has cleared the mission.
			if (mission == null)
				return;
			if (MissionUpdate != null)
				MissionUpdate(mission.Info);
		}

		private static void OnChangeMissionState()
		{
			// Info is kept in a local because RemoveMission nulls the field in the end-state
			// branches below.
			SOLTAZOMissionInfo info = mission.Info;
			// The mission controller knows of the running mission before the change is told.
			if (info.State == SOLTAZOMissionState.Start)
				MiniKostilMissionController.I.START_MISSION (info.ID);
			else
				MiniKostilMissionController.I.CLEAR_MISSION ();

			// MissionChangeState fires for every state, before the state-specific events.
			if (MissionChangeState != null)
				MissionChangeState(info);

			if (info.State == SOLTAZOMissionState.Complete)
			{
				RemoveMission ();
				// Completion requires a "money" reward, because the dictionary indexer throws if
				// the key is absent.
				int moneyReward = info.Reward.Rewards ["money"];
				if (info.Reward.Rewards.ContainsKey ("ammo_m16")) {
					int ammoReward = info.Reward.Rewards ["ammo_m16"];
				}
				// The completed panel shows the money amount before Reward.Get credits it.
				// MissionComplete, MissionEnd and then ShowAnyAD follow in that order.
				MiniKostilMissionController.I.MissionUI.Completed.Set (moneyReward, 0);
				info.Reward.Get ();
				if (MissionComplete != null)
					MissionComplete (info);
				if (MissionEnd != null)
					MissionEnd ();
				AdGenerator.I.ShowAnyAD ();
			}
			else if (info.State == SOLTAZOMissionState.Fail)
			{
				RemoveMission ();
				MiniKostilMissionController.I.MissionUI.Failed.Set (String.Empty);
				if (MissionFail != null)
					MissionFail ();
				if (MissionEnd != null)
					MissionEnd ();
			}
			else if (info.State == SOLTAZOMissionState.Cancel)
			{
				// Cancel shows no result panel and grants nothing.
				RemoveMission ();
				if (MissionCancel != null)
					MissionCancel ();
				if (MissionEnd != null)
					MissionEnd ();
			}
			else if (info.State == SOLTAZOMissionState.Start)
			{
				if (MissionStart != null)
					MissionStart (mission.Info);
			}
		}

		private static void RemoveMission()
		{
			// Unhooking before clearing the field stops later events from this mission reaching
			// the handlers.
			mission.Change -= OnChangeMission;
			mission.ChangeState -= OnChangeMissionState;

			mission = null;
		}

		/*
		 * Получить случайное задание
		 */
		public static SOLTAZOMissionInfo GetNewMission(int IDgiver, SOLTAZOTypeMission[] types)
		{
			// Integer Random.Range excludes its upper bound, so every index can be picked: three
			// types give 0, 1 or 2. The types array must be non-empty.
			missionType = types[UnityEngine.Random.Range(0,types.Length)];
			return SOLTAZOMissionGeneration.GetInfo(missionType, IDgiver);
		}

	}
}
