/*
 * State machine behaviours that, when their animator state exits, call Begin or End on a
 * CheatKostilForAnimatorLoop found on the animator's object.
 */
using UnityEngine;

public class AnimatorLoopBegin : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var loop = animator.GetComponent<CheatKostilForAnimatorLoop>();

        // Skipped quietly when the object has no such component.
        if (loop != null)
        {
            loop.Begin();
        }
    }
}

public class AnimatorLoopEnd : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var loop = animator.GetComponent<CheatKostilForAnimatorLoop>();

        if (loop != null)
        {
            loop.End();
        }
    }
}
