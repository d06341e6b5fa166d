// Stand-in for Unity's UnityEngine.Microphone: one recording device; what it records is the voice stand-in's silence.
namespace UnityEngine
{
    public static class Microphone
    {
        public static string[] devices { get { return new[] { "Microphone" }; } }
    }
}
