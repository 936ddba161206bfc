// Stands in for the Unity engine: the editor's scene-view drawing. Nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
