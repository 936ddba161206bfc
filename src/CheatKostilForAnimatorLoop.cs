using UnityEngine;

/// <summary>
/// Told by the animator (AnimatorLoopBegin, AnimatorLoopEnd) when a looping animation begins and
/// ends; InLoop holds which.
/// </summary>
public class CheatKostilForAnimatorLoop : MonoBehaviour
{
    public bool InLoop { get; private set; }

    public virtual void Begin()
    {
        InLoop = true;
    }

    public virtual void End()
    {
        InLoop = false;
    }
}
