/*
 * Calls the inherited ManualFollow every frame, from Unity's Update.
 */
using UnityEngine;

public class FollowTargetInUpdate : AbstractFollowTarget
{
	private void Update()
	{
		ManualFollow ();
	}
}
