/*
 * Pairs the killer and victim game objects of a death.
 */
using UnityEngine;

public struct InfoAboutDeathUnit
{
	public GameObject Killer;

	public GameObject Victim;
}
