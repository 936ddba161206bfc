/*
 * Calls the inherited ManualFollow every frame, in LateUpdate after Update.
 */
using UnityEngine;

public class FollowTargetInLateUpdate : AbstractFollowTarget
{
	private void LateUpdate ()
	{
		ManualFollow ();
	}
}
