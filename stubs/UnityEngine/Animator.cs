// Stands in for the Unity engine: animation. Nothing is played here.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class Animator : Behaviour
    {
    }
}
