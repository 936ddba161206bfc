/*
 * IK wrapper that reports its update type and the end of its move, and is updated by hand.
 */
using UnityEngine;

public interface IWrapperIK
{
	TypeUpdate GetTypeUpdate { get; }

	bool IsEndMove { get; }

	void ManualUpdate();

	void SetAnimator(Animator anim);

	void Reset();
}
