using UnityEngine;

namespace InputKit
{
    /// <summary>
    /// A click: one finger that comes down off the UI and lifts again without moving further
    /// than MinDragDis. ClickHandler gets the screen position where it lifted.
    /// </summary>
    public class ClickGesture : BaseGesture
    {
        public delegate void OnClick(Vector2 screenPos);

        public OnClick ClickHandler;

        private bool _tracking;
        private Vector2 _downPos;

        public ClickGesture(InputWrapper input) : base(input)
        {
        }

        public override void Update()
        {
            if (_input.GetTouchCount() != 1)
            {
                // A second finger makes it no click.
                _tracking = false;
                return;
            }

            InputWrapper.TouchInfo touch = _input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    _tracking = HasActiveTouch();
                    _downPos = touch.position;
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (_tracking && (touch.position - _downPos).magnitude > MinDragDis)
                    {
                        _tracking = false;
                    }
                    break;
                case TouchPhase.Ended:
                    if (_tracking && (touch.position - _downPos).magnitude <= MinDragDis && ClickHandler != null)
                    {
                        ClickHandler(touch.position);
                    }
                    _tracking = false;
                    break;
                default:
                    _tracking = false;
                    break;
            }
        }
    }
}
