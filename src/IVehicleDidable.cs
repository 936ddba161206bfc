/*
 * Raises OnVehicleDisable with a GameObject when a vehicle is disabled.
 */
using System;
using UnityEngine;

public interface IVehicleDidable
{
	event Action<GameObject> OnVehicleDisable;
}
