/*
 * Base class for input gestures that wrap an InputWrapper, with a per-frame Update hook for
 * derived types.
 */
using UnityEngine;

namespace InputKit
{
    public class BaseGesture
    {
        protected const float MinDragDis = 15;

        protected InputWrapper _input;
        
        public BaseGesture(InputWrapper input)
        {
            _input = input;
        }
     
        /// <summary>
        /// Returns true only when at least one touch exists, the last UI camera hit has no
        /// collider, and the GUI manager is either absent or has the mouse enabled.
        /// </summary>
        protected bool HasActiveTouch()
        {
            if (_input.GetTouchCount() > 0)
            {
                if (UICamera.lastHit.collider != null)
                {
                    return false;
                }
                bool isMouseDisabled = App.GUIMgr != null && !App.GUIMgr.MouseEnabled;
                if (isMouseDisabled)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public virtual void Update()
        {
        }
    }
}
