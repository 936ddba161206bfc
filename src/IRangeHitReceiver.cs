/*
 * Takes a ranged hit, direction and impulse by ref, so the impulse can be written back.
 */
using UnityEngine;

public interface IRangeHitReceiver
{
	bool SetRangeHitAbsorbLogicImpulse(ref RaycastHit hit, ref Vector3 dir, ref float impulse);
}
