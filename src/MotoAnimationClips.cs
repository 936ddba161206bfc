using System;
using UnityEngine;
using Animations;

/// <summary> Данный класс хранит данные к анимациям мотоциклов. Необходим для перезаписи (смены) анимаций в аниматоре </summary>
[Serializable]
public class MotoAnimationClips : ScriptableObject
{
    public static MotoAnimationClips I = null;
    /// <summary>
    /// Indexed by MotoSubType minus one in VisualGetInCar.
    /// </summary>
    public AnimationChangers[] AnimationArrays;
}
