// Stands in for the Unity engine: assets and components that the scripts only name. Nothing is
// drawn or animated here.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public class Material : Object
    {
    }

    public class Animator : Behaviour
    {
    }

    public class MeshFilter : Component
    {
    }
}
