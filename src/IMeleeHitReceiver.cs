/*
 * Receives a melee hit. Passing the raycast and direction by ref avoids copying the structs.
 */
using UnityEngine;

public interface IMeleeHitReceiver
{
	bool SetMeleeHit(ref RaycastHit hit, ref Vector3 dir);
}
