// Stand-in for Unity's UnityEngine.AudioSource: keeps clip, volume and play state; plays no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_Elapsed;
        float m_LastTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        /// <summary>True from Play until the clip's length has passed (or Stop); a looping source plays on.</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused) return false;
                if (loop) return true;
                float length = clip != null ? clip.length : 0f;
                return m_Elapsed + (Time.unscaledTime - m_LastTime) < length;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_Elapsed = 0f;
            m_LastTime = Time.unscaledTime;
        }

        public void Stop() { m_Playing = false; m_Paused = false; }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_Elapsed += Time.unscaledTime - m_LastTime;
            m_Paused = true;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            m_Paused = false;
            m_LastTime = Time.unscaledTime;
        }
    }
}
