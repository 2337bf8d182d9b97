// Stand-in for the Unity engine's ParticleSystem: it keeps the main module's start values and
// whether it plays; no particles are simulated.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public float startSize = 1f, startSpeed = 1f, startLifetime = 1f;
        public bool isPlaying;

        public MainModule main => new MainModule { system = this };

        public void Clear() { }
        public void Play() { isPlaying = true; }

        public struct MainModule
        {
            internal ParticleSystem system;
            public float startSizeMultiplier { get => system.startSize; set => system.startSize = value; }
            public float startSpeedMultiplier { get => system.startSpeed; set => system.startSpeed = value; }
            public float startLifetimeMultiplier { get => system.startLifetime; set => system.startLifetime = value; }
        }
    }
}
