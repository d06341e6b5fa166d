// Stand-in for Unity's UnityEngine.Input: a device with no touches, buttons or motion, and the keys the Player presses (its screen clicks go through NGUI).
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
        static KeyCode pressedKey;
        static int pressedFrame = -1;

        /// <summary>Presses a key: GetKeyDown answers true for it during the next frame.</summary>
        public static void PressKey(KeyCode key) { pressedKey = key; pressedFrame = Time.frameCount + 1; }

        public static bool GetKeyDown(KeyCode key) { return key == pressedKey && Time.frameCount == pressedFrame; }
    }
}
