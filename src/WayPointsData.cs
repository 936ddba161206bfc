/*
 * Serializable waypoint: position, maximum speed, checkpoint center and radius, brake-before-turn
 * value and a find flag.
 */
using System;
using UnityEngine;

[Serializable]
public struct WayPointsData
{
	public float MaxSpeed;

	public Vector3 Position;

	public Vector3 CenterCheckPoint;

	public float RadiusCheckPoint;

	public float BrakeBeforeTurn;

	public bool forFind;
}
