// Stand-in for Unity's UnityEngine.Input: a device with no touches, buttons, keys or motion (the Player's screen clicks go through NGUI).
using System;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Touch[] s_Touches = new Touch[0];

        public static int touchCount { get { return s_Touches.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }

        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }
}
