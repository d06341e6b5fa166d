using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One frame's touches for the gestures, the same whether they come from the touch screen or
/// from the mouse (left button as the single finger). Begin reads the frame's input, End keeps
/// the positions so the next frame's touches carry how far they moved.
/// </summary>
public class InputWrapper
{
    public struct TouchInfo
    {
        public Vector2 position;
        // Movement since the previous frame.
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    private List<TouchInfo> _touches = new List<TouchInfo>();
    private List<Vector2> _lastPositions = new List<Vector2>();
    private bool _mousePressed;

    public void Begin()
    {
        _touches.Clear();
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                AddTouch(i, touch.position, touch.phase);
            }
            return;
        }

        Vector2 mousePos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            _mousePressed = true;
            AddTouch(0, mousePos, TouchPhase.Began);
        }
        else if (_mousePressed && Input.GetMouseButtonUp(0))
        {
            _mousePressed = false;
            AddTouch(0, mousePos, TouchPhase.Ended);
        }
        else if (_mousePressed)
        {
            bool moved = _lastPositions.Count > 0 && _lastPositions[0] != mousePos;
            AddTouch(0, mousePos, moved ? TouchPhase.Moved : TouchPhase.Stationary);
        }
    }

    public void End()
    {
        _lastPositions.Clear();
        foreach (TouchInfo touch in _touches)
        {
            _lastPositions.Add(touch.position);
        }
    }

    public int GetTouchCount()
    {
        return _touches.Count;
    }

    public TouchInfo GetTouch(int index)
    {
        return _touches[index];
    }

    private void AddTouch(int index, Vector2 position, TouchPhase phase)
    {
        TouchInfo info = new TouchInfo();
        info.position = position;
        info.phase = phase;
        // A finger that just came down has not moved yet.
        if (phase != TouchPhase.Began && index < _lastPositions.Count)
        {
            info.deltaPosition = position - _lastPositions[index];
        }
        _touches.Add(info);
    }
}
