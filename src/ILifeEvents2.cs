/*
 * Death and resurrection as Action events. Only the death event passes a GameObject.
 */
using System;
using UnityEngine;

public interface ILifeEvents2
{
	event Action<GameObject> OnDeath;

	event Action OnResurrection;
}
