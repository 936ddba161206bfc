/*
 * Death and resurrection as standard EventHandler events, each with its own argument type.
 */
using System;
using UnityEngine;

public interface ILifeEvents
{
	event EventHandler<DeathArgs> Death;

	event EventHandler<ResurrectionArgs> Resurrection;
}
