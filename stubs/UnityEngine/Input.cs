// Stand-in for Unity's UnityEngine.Input: no touch screen or motion; the mouse (left button) and the keys are what the Player presses.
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

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get { return Vector3.zero; } }

        static int mouseDownFrame = -1, mouseUpFrame = -1;

        /// <summary>Puts the left button down at a screen point in the next frame; ReleaseMouse lifts it in a later one.</summary>
        public static void PressMouse(Vector2 screenPos) { mousePosition = screenPos; mouseDownFrame = Time.frameCount + 1; mouseUpFrame = int.MaxValue; }

        /// <summary>Lifts the left button in the frame after the one it went down in, or after the next frame; returns that frame.</summary>
        public static int ReleaseMouse() { mouseUpFrame = Math.Max(mouseDownFrame, Time.frameCount) + 1; return mouseUpFrame; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == mouseDownFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == mouseUpFrame; }
        static KeyCode pressedKey;
        static int pressedFrame = -1;

        /// <summary>Presses a key: GetKeyDown answers true for it during the next frame.</summary>
        public static void PressKey(KeyCode key) { pressedKey = key; pressedFrame = Time.frameCount + 1; }

        public static bool GetKeyDown(KeyCode key) { return key == pressedKey && Time.frameCount == pressedFrame; }
    }
}
