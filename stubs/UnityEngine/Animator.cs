// Stand-in for Unity's UnityEngine.Animator: keeps the state the code plays and its time; animates nothing.
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Placeholder states hold no motion; Unity gives such a state a length of one second.
        internal const float EmptyStateLength = 1f;

        string m_State = "";
        float m_StateTime;      // seconds into the current state, already scaled by speed
        float m_LastTime = -1f;
        float m_Speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed
        {
            get { return m_Speed; }
            set { Advance(); m_Speed = value; }
        }

        void Advance()
        {
            float now = Time.time;
            if (m_LastTime >= 0f && isActiveAndEnabled) m_StateTime += (now - m_LastTime) * m_Speed;
            m_LastTime = now;
        }

        float StateLength()
        {
            AnimationClip clip = runtimeAnimatorController != null ? runtimeAnimatorController.FindClip(m_State) : null;
            return clip != null && clip.length > 0f ? clip.length : EmptyStateLength;
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        /// <param name="normalizedTime">Where to start (0..1 of the state); -Infinity keeps the time if the state is already playing.</param>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Advance();
            bool same = m_State == stateName;
            m_State = stateName ?? "";
            if (!float.IsNegativeInfinity(normalizedTime)) m_StateTime = normalizedTime * StateLength();
            else if (!same) m_StateTime = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            float length = StateLength();
            return new AnimatorStateInfo(m_State, length, m_StateTime / length);
        }
    }
}
