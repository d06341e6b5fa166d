// Stand-in for Unity's UnityEngine.ParticleSystem: keeps play state and start colour; emits nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }
        public Color startColor { get; set; } = Color.white;

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }
}
