/*
 * Incoming damage record: incoming and received amounts, an armor bypass, a kill flag, the source
 * and the owner.
 */
using UnityEngine;

public struct IncomeDamageInfo
{
	public bool IgnoreArmor;

	public float InDmg;

	public float ReceivedDmg;

	public bool Kill;

	public object Source;

	public IOwner Owner;
}
