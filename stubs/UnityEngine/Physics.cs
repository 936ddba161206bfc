// Stands in for the Unity engine: physics data. No physics is simulated.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public float distance { get; set; }

        public Collider collider { get; internal set; }

        public Transform transform => collider == null ? null : collider.transform;
    }
}
