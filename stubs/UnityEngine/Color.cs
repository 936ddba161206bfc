// Stands in for the Unity engine: an RGBA colour.
namespace UnityEngine
{
    public struct Color
    {
    }
}
