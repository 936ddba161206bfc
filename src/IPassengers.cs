/*
 * Events that pass two GameObjects when a passenger is added or removed.
 */
using System;
using UnityEngine;

public interface IPassengers
{
	event Action<GameObject, GameObject> OnAddPassenger;

	event Action<GameObject, GameObject> OnRemovePassenger;
}
