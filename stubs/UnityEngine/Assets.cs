// Stands in for the Unity engine: assets and the components that draw. Their state is kept;
// nothing is drawn.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class MeshFilter : Component
    {
    }

    public class Renderer : Component
    {
        Material[] stored = new Material[0];

        public bool enabled { get; set; } = true;

        // Nothing is drawn: an enabled renderer on an active object counts as seen.
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public bool receiveShadows { get; set; } = true;

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public Material sharedMaterial
        {
            get { return stored.Length > 0 ? stored[0] : null; }
            set { stored = new[] { value }; }
        }

        // As in Unity, the array handed out is a copy: changes count once it is set back.
        public Material[] materials
        {
            get { return (Material[])stored.Clone(); }
            set { stored = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public void Clear()
        {
        }
    }

    /// <summary>A flat terrain at height 0: no height map is held.</summary>
    public sealed class Terrain : Behaviour
    {
        public static Terrain activeTerrain
        {
            get
            {
                Terrain[] all = activeTerrains;
                return all.Length > 0 ? all[0] : null;
            }
        }

        public static Terrain[] activeTerrains
        {
            get
            {
                var found = new System.Collections.Generic.List<Terrain>();
                foreach (GameObject go in Engine.Objects)
                {
                    foreach (Terrain t in go.GetComponents<Terrain>())
                    {
                        if (t.isActiveAndEnabled)
                        {
                            found.Add(t);
                        }
                    }
                }
                return found.ToArray();
            }
        }

        public float heightmapPixelError { get; set; }

        public float SampleHeight(Vector3 worldPosition)
        {
            return 0f;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }

    public enum OpaqueSortMode
    {
        Default,
        FrontToBack,
        NoDistanceSort
    }
}
