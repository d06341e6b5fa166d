// Stand-in for Unity's UnityEngine.Microphone: this machine offers no recording device.
namespace UnityEngine
{
    public static class Microphone
    {
        public static string[] devices { get { return new string[0]; } }
    }
}
