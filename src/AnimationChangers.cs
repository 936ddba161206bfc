using System;
using UnityEngine;

namespace Animations
{
    /// <summary>
    /// A set of clips that override the character's animator states of the same names.
    /// </summary>
    [Serializable]
    public class AnimationChangers
    {
        public AnimationClip[] AnimationClips;
    }
}
