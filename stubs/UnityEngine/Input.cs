// Stand-in for Unity's UnityEngine.Input: no motion; the mouse (left button), two fingers (a pinch) and the keys are what the Player presses.
using System;

namespace UnityEngine
{
    public static class Input
    {
        static int pinchFrame = -1, pinchFrames;
        static Vector2 pinchCentre, pinchFrom, pinchTo;

        /// <summary>Two fingers come down in the next frame at centre -/+ from, move to centre -/+ to over the given frames, and lift in the frame after; returns that frame.</summary>
        public static int Pinch(Vector2 centre, Vector2 from, Vector2 to, int frames)
        {
            pinchCentre = centre; pinchFrom = from; pinchTo = to; pinchFrames = frames; pinchFrame = Time.frameCount + 1;
            return pinchFrame + frames + 1;
        }

        public static int touchCount { get { int f = Time.frameCount - pinchFrame; return pinchFrame >= 0 && f >= 0 && f <= pinchFrames + 1 ? 2 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            int f = Time.frameCount - pinchFrame;
            Vector2 half = pinchFrom + (pinchTo - pinchFrom) * (Math.Min(f, pinchFrames) / (float)pinchFrames);
            return new Touch { position = index == 0 ? pinchCentre - half : pinchCentre + half,
                phase = f == 0 ? TouchPhase.Began : f > pinchFrames ? TouchPhase.Ended : TouchPhase.Moved };
        }

        static Vector2 mouseFrom, mouseTo;
        static int mouseDownFrame = -1, mouseUpFrame = -1, mouseMoveFrames;

        // Where the button went down, moving on to mouseTo over the frames after.
        public static Vector3 mousePosition
        {
            get { return mouseMoveFrames <= 0 ? mouseTo : mouseFrom + (mouseTo - mouseFrom) * Math.Min(1f, Math.Max(0, Time.frameCount - mouseDownFrame) / (float)mouseMoveFrames); }
        }
        public static Vector3 acceleration { get { return Vector3.zero; } }

        /// <summary>Puts the left button down at a screen point in the next frame; ReleaseMouse lifts it in a later one.</summary>
        public static void PressMouse(Vector2 screenPos) { PressMouse(screenPos, screenPos, 0); }

        /// <summary>As PressMouse, then moves the button to another point over the given frames.</summary>
        public static void PressMouse(Vector2 from, Vector2 to, int frames) { mouseFrom = from; mouseTo = to; mouseMoveFrames = frames; mouseDownFrame = Time.frameCount + 1; mouseUpFrame = int.MaxValue; }

        /// <summary>Lifts the left button in the frame after it went down and finished moving, or after the next frame; returns that frame.</summary>
        public static int ReleaseMouse() { mouseUpFrame = Math.Max(mouseDownFrame + mouseMoveFrames, Time.frameCount) + 1; return mouseUpFrame; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == mouseDownFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Time.frameCount == mouseUpFrame; }
        static KeyCode pressedKey;
        static int pressedFrame = -1;

        /// <summary>Presses a key: GetKeyDown answers true for it during the next frame.</summary>
        public static void PressKey(KeyCode key) { pressedKey = key; pressedFrame = Time.frameCount + 1; }

        public static bool GetKeyDown(KeyCode key) { return key == pressedKey && Time.frameCount == pressedFrame; }
    }
}
