// Stand-in for Unity's UnityEngine.AnimatorStateInfo: the state an Animator is in and how far.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string m_Name;

        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            m_Name = name;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; private set; }
        /// <summary>Whole part: loops done; fraction: progress in the current loop.</summary>
        public float normalizedTime { get; private set; }

        public bool IsName(string name) { return m_Name == name; }
    }
}
