/*
 * Ranks every racer each frame while a race runs. Init builds one RacerPosition per racer: ID 0 is
 * the player and ID i maps to NPC index i−1. Update refreshes lap, checkpoint and distance from
 * RaceController, sorts, writes one-based ranks, and passes the player's entry to ChangePos
 * listeners through cachePos. Init must run before Update sees a running race, because Positions
 * and RPV are created there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaceState : MonoBehaviour {

	public event Action ChangePos;

	[Serializable]
	public class RacerPosition
	{
		public int	ID;
		public int	Lap;
		public int	CheckPoint;
		public float DistanceToNextCP;
		public int	Rank;
	}
	class RacerPositionComparer : IComparer<RacerPosition>
	{
		#region IComparer 成员
		
		/// <summary>
		/// Higher lap first, then higher checkpoint, then smaller distance to the next checkpoint.
		/// For example, lap 2 beats lap 1 whatever the distances. At equal lap and checkpoint, 40
		/// beats 90.
		/// </summary>
		public int Compare(RacerPosition x, RacerPosition y)
		{
			if(x.Lap.CompareTo(y.Lap) != 0)
				return -1*x.Lap.CompareTo(y.Lap);
			if(x.CheckPoint.CompareTo(y.CheckPoint) != 0)
				return -1*x.CheckPoint.CompareTo(y.CheckPoint);
			return x.DistanceToNextCP.CompareTo(y.DistanceToNextCP);
		}
		#endregion
	}

	public RacerPosition	curPosition;
	[SerializeField]
	List<RacerPosition>		Positions;
	
	int				members;						//既当前参与比赛的人数
	
	
	private int[] curLaps;
	private int[] curCheckPoints;
	private int[] curDistanceToNextCp;
	private bool raceNow;
	public RacerPosition cachePos = new RacerPosition();

	private RacePlayerVeh	RPV;
	
	public void Init()
	{
		// Clear data
		members = RaceController.I.NPCVehicles.Length+1;
		// Includes the player, so the count is NPCVehicles.Length + 1.
		Positions = new List<RacerPosition>(members);

		for(int i = 0; i < members; i++)
		{
			RacerPosition data = new RacerPosition();
			data.Lap = data.CheckPoint = 0;
			// The largest possible distance, so a racer with no data yet sorts last among equal
			// lap and checkpoint.
			data.DistanceToNextCP = int.MaxValue;
			data.ID = i; // very important  注意ID分机和玩家
			Positions.Add(data);
		}
		// set common data
		RPV = RaceController.I.RPV;
		raceNow = true;
	}

	void Update()
	{
		if (RaceController.I.RaceNow)
		{
			CheckPositions();    // 利用每场比赛的每个人的圈数，CP，距离下一个CP的方法来更新自己的Position.

			// A new comparer is created on every frame's sort.
			Positions.Sort(new RacerPositionComparer());

			foreach (RacerPosition rp in Positions)
			{
				// Rank is the sorted index plus one. ChangePos fires on every frame of the race,
				// not only when the rank changes.
				rp.Rank = Positions.IndexOf(rp) + 1;
				if (rp.ID == 0)
				{ 
					curPosition = rp; // ID 为0 的是游戏玩家自己。
					if (ChangePos != null) {
						cachePos.Lap = rp.Lap;
						cachePos.Rank = rp.Rank;
						ChangePos ();
					}
				}
			}
		}
	}

	private void CheckPositions()
	{ //更新玩家信息
		RaceController.I.CountPositions ();
		for (int i =0; i<members;i++) {
			if (Positions[i].ID == 0) { //玩家信息
				// The player's lap is derived as the race's Cicles minus RPV.Cicles.
				Positions[i].Lap = RaceController.I.Cicles-RPV.Cicles;
				Positions[i].CheckPoint = RPV.curP;
				Positions[i].DistanceToNextCP = RaceController.I.RPV.dist;
				
			} else { //机器人信息
				int j = Positions[i].ID - 1; 
				TSTrafficAI curAI = RaceController.I.NpcAIs[j];
				Positions[i].Lap = RaceController.I.NpcCicles [j];
				Positions[i].CheckPoint = curAI.GetCurrentWPPointNum ();
				// NPC distances are stored squared, while the player's uses RPV.dist as is. Both
				// are compared by the same comparer.
				Positions[i].DistanceToNextCP = curAI._dist * curAI._dist;
			}

		}

	}
}
