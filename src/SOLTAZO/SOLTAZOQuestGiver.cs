using System;
using UnityEngine;

namespace SOLTAZO
{
	/// <summary>
	/// A quest giver in the city. Walking into it shows its offer; after a mission is accepted it
	/// waits SecondsDelay of real time (kept in the saved data) before offering the next one.
	/// </summary>
	public class SOLTAZOQuestGiver : MonoBehaviour, IContactEnter
	{
		[SerializeField] private int id;
		[SerializeField] private string giverName;
		[SerializeField] private Sprite face;
		[SerializeField] private float secondsDelay = 300f;
		[SerializeField] private SOLTAZOTypeMission[] missionTypes;

		public SOLTAZOQuestGiverInfo Info;
		[NonSerialized] public Transform TF;

		private bool contactActive = true;

		void Awake()
		{
			TF = transform;
			Info = new SOLTAZOQuestGiverInfo
			{
				ID = id,
				Name = giverName,
				FaceImage = face,
				SecondsDelay = secondsDelay,
				State = SOLTAZOQuestGiverState.Ready
			};
			NewMission();
			SOLTAZOQuestGiverControl.Register(this);
		}

		void Start()
		{
			long begin;
			if (StaticData.PD.QuestGiverTimers.TryGetValue(id, out begin))
			{
				Info.BeginTimeDelay = new DateTime(begin, DateTimeKind.Utc);
				Info.State = SOLTAZOQuestGiverState.Wait;
			}
		}

		void OnDestroy()
		{
			SOLTAZOQuestGiverControl.Unregister(this);
		}

		void Update()
		{
			if (Info.State == SOLTAZOQuestGiverState.Wait
				&& (DateTime.UtcNow - Info.BeginTimeDelay).TotalSeconds >= Info.SecondsDelay)
			{
				StaticData.PD.QuestGiverTimers.Remove(id);
				Info.State = SOLTAZOQuestGiverState.Ready;
				SOLTAZOQuestGiverControl.OnGiverChange(Info);
			}
		}

		public void Active(bool state)
		{
			contactActive = state;
		}

		/// <summary>
		/// Starts the wait for the next offer, whose mission is drawn now.
		/// </summary>
		public void Wait()
		{
			Info.BeginTimeDelay = DateTime.UtcNow;
			Info.State = SOLTAZOQuestGiverState.Wait;
			StaticData.PD.QuestGiverTimers[id] = Info.BeginTimeDelay.Ticks;
			NewMission();
			SOLTAZOQuestGiverControl.OnGiverChange(Info);
		}

		private void NewMission()
		{
			Info.MissionInfo = SOLTAZOMissionControl.GetNewMission(id, missionTypes);
			Info.MissionInfo.Giver = giverName;
		}

		void OnTriggerEnter(Collider other)
		{
			if (contactActive && other.CompareTag("Player"))
				SOLTAZOQuestGiverControl.Offer(this);
		}

		void OnTriggerExit(Collider other)
		{
			if (other.CompareTag("Player"))
				SOLTAZOQuestGiverControl.Leave(this);
		}
	}
}
