using UnityEngine;

namespace InputKit
{
    /// <summary>
    /// Two fingers moving: each frame either of them moves, PinchHandler gets both positions and
    /// how far each moved since the last frame.
    /// </summary>
    public class PinchGesture : BaseGesture
    {
        public delegate void OnPinch(Vector2 pos0, Vector2 delta0, Vector2 pos1, Vector2 delta1);

        public OnPinch PinchHandler;

        public PinchGesture(InputWrapper input) : base(input)
        {
        }

        public override void Update()
        {
            if (_input.GetTouchCount() != 2 || !HasActiveTouch())
            {
                return;
            }

            InputWrapper.TouchInfo touch0 = _input.GetTouch(0);
            InputWrapper.TouchInfo touch1 = _input.GetTouch(1);
            bool moved = touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved;
            // A finger that just came down has no previous position to measure from.
            bool fresh = touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began;
            if (moved && !fresh && PinchHandler != null)
            {
                PinchHandler(touch0.position, touch0.deltaPosition, touch1.position, touch1.deltaPosition);
            }
        }
    }
}
