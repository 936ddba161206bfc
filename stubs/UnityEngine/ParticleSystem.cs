// Stands in for the Unity engine: particle systems, as plain state. Play sets it playing, Stop
// and Clear end it; it is alive while playing. No particle is simulated.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing;
        float shapeRadius;

        public struct ShapeModule
        {
            readonly ParticleSystem system;

            internal ShapeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float radius
            {
                get { return system.shapeRadius; }
                set { system.shapeRadius = value; }
            }
        }

        public ShapeModule shape => new ShapeModule(this);

        public bool loop { get; set; } = true;

        public bool playOnAwake { get; set; } = true;

        public float time { get; set; }

        public float startSize { get; set; }

        public float startSpeed { get; set; }

        public float startLifetime { get; set; }

        public Color startColor { get; set; }

        public void Play(bool withChildren = true)
        {
            playing = true;
        }

        public void Stop(bool withChildren = true)
        {
            playing = false;
        }

        public void Clear(bool withChildren = true)
        {
        }

        public bool IsAlive(bool withChildren = true)
        {
            return playing;
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; }
    }
}
