/*
 * Map icon priority tiers: Default is 0, then 100, 1000 and 10000, each ten times the one before.
 */
using UnityEngine;

namespace GameMaps
{
	public enum PriorityMapIcon
	{
		Default,
		Medium = 100,
		High = 1000,
		Mission = 10000
	}
}
