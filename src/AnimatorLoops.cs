using UnityEngine;

/// <summary>
/// Calls Begin when this state exits, so the loop starts after the intro state finishes; nothing
/// happens if the component is absent.
/// </summary>
public class AnimatorLoopBegin : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var lg = animator.GetComponent<CheatKostilForAnimatorLoop>();

        if (lg != null)
        {
            lg.Begin();
        }
    }
}

public class AnimatorLoopEnd : StateMachineBehaviour
{
    /// <summary>
    /// Calls End when the state exits; the component is optional.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        var lg = animator.GetComponent<CheatKostilForAnimatorLoop>();

        if (lg != null)
        {
            lg.End();
        }
    }
}
