using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Swaps clips in the character's animator and passes on the clips' animation events.
/// </summary>
public class AnimatorWrapper : MonoBehaviour
{
    public event Action<int> AnimStart;
    public event Action<int> AnimEnd;
    public event Action<int> AnimExit;

    private Animator anim;
    private AnimatorOverrideController overrideController;
    private readonly List<AnimationClip> pending = new List<AnimationClip>();

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Queues clips for the next OverrideAnim. Each clip replaces the clip of its own name.
    /// </summary>
    public void AddOverrideAnim(AnimationClip[] clips)
    {
        pending.AddRange(clips);
    }

    public void OverrideAnim()
    {
        if (overrideController == null)
        {
            overrideController = new AnimatorOverrideController(anim.runtimeAnimatorController);
            anim.runtimeAnimatorController = overrideController;
        }
        for (int i = 0; i < pending.Count; i++)
        {
            overrideController[pending[i].name] = pending[i];
        }
        pending.Clear();
    }

    // Animation events of the clips.
    public void AnimationStart(int id)
    {
        if (AnimStart != null)
        {
            AnimStart(id);
        }
    }

    public void AnimationEnd(int id)
    {
        if (AnimEnd != null)
        {
            AnimEnd(id);
        }
    }

    public void AnimationExit(int id)
    {
        if (AnimExit != null)
        {
            AnimExit(id);
        }
    }
}
