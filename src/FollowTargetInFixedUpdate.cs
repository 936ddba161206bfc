/*
 * Calls the inherited ManualFollow once per physics step, from FixedUpdate.
 */
using UnityEngine;

public class FollowTargetInFixedUpdate : AbstractFollowTarget
{
	private void FixedUpdate()
	{
		ManualFollow ();
	}
}
