/*
 * Pairs each waypoint with a target by index, in the same or reversed order. targets needs at
 * least as many entries as waypoints.
 */
using UnityEngine;

namespace PrilaVan
{
	public class SetKillsFast:MonoBehaviour
	{
		public Kill[] waypoints;
		public Transform[] targets;


		public void SetTargetToWaypoint()
		{
			for (int i = 0; i < waypoints.Length; i++)
			{
				waypoints[i].SetCostilTarget(targets[i]);
			}
		}

		public void SetTargetToWaypointInverse()
		{
			for (int i = 0; i < waypoints.Length; i++)
			{
				// With three waypoints, waypoint 0 gets target 2, waypoint 1 gets 1 and waypoint 2
				// gets 0.
				waypoints[i].SetCostilTarget(targets[waypoints.Length - 1 - i]);
			}
		}
	}
}
