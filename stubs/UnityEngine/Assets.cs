// Stands in for the Unity engine: assets and components that the scripts only name. Nothing is
// drawn or animated here.
namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class MeshFilter : Component
    {
    }
}
