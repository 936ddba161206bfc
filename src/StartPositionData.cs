/*
 * Serializable start spot with a position, vehicle id and category, a color and a find flag.
 */
using System;
using UnityEngine;

[Serializable]
public struct StartPositionData
{
	public Vector3 Position;

	public int VehicleID;

	public CategoryVehicle VehicleCategory;

	public Color color;

	public bool forFind;
}
