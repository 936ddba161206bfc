/*
 * Combines health and armor with a Lived flag and a Change event.
 */
using System;
using UnityEngine;

public interface ILife : IHealth, IArmor
{
	bool Lived { get; }

	event EventHandler<LifeArgs> Change;
}
