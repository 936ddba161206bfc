// Stands in for the Unity engine: random numbers.
namespace UnityEngine
{
    public static class Random
    {
    }
}
