// Stands in for the Unity engine: a rotation.
namespace UnityEngine
{
    public struct Quaternion
    {
    }
}
