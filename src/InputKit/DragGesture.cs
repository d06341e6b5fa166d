using UnityEngine;

namespace InputKit
{
    /// <summary>
    /// A one-finger drag that starts off the UI. TouchDownHandler runs when the finger comes
    /// down; the drag begins once it has moved further than MinDragDis from there, then reports
    /// each move (position and movement since the last frame) and its end. A second finger ends
    /// the drag with no movement left.
    /// </summary>
    public class DragGesture : BaseGesture
    {
        public delegate void OnTouchDown();
        public delegate void OnDragBegin(Vector2 orgPos);
        public delegate void OnDrag(Vector2 curPos, Vector2 deltaPos);

        public OnTouchDown TouchDownHandler;
        public OnDragBegin DragBeginHandler;
        public OnDrag DragHandler;
        public OnDrag DragEndHandler;

        private bool _tracking;
        private bool _dragging;
        private Vector2 _downPos;
        private Vector2 _lastPos;
        private Vector2 _lastDelta;

        public DragGesture(InputWrapper input) : base(input)
        {
        }

        public override void Update()
        {
            if (_input.GetTouchCount() != 1)
            {
                if (_dragging && DragEndHandler != null)
                {
                    DragEndHandler(_lastPos, Vector2.zero);
                }
                _tracking = false;
                _dragging = false;
                return;
            }

            InputWrapper.TouchInfo touch = _input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    _tracking = HasActiveTouch();
                    _dragging = false;
                    _downPos = touch.position;
                    _lastPos = touch.position;
                    _lastDelta = Vector2.zero;
                    if (_tracking && TouchDownHandler != null)
                    {
                        TouchDownHandler();
                    }
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    if (!_tracking)
                    {
                        break;
                    }
                    if (!_dragging && (touch.position - _downPos).magnitude > MinDragDis)
                    {
                        _dragging = true;
                        if (DragBeginHandler != null)
                        {
                            DragBeginHandler(_downPos);
                        }
                    }
                    if (_dragging)
                    {
                        _lastDelta = touch.deltaPosition;
                        if (DragHandler != null)
                        {
                            DragHandler(touch.position, touch.deltaPosition);
                        }
                    }
                    _lastPos = touch.position;
                    break;
                default:
                    if (_dragging && DragEndHandler != null)
                    {
                        // The last frame's movement goes on as the drag's speed.
                        DragEndHandler(touch.position, _lastDelta);
                    }
                    _tracking = false;
                    _dragging = false;
                    break;
            }
        }
    }
}
