/*
 * Forwards the first screen touch to Lua each frame. The touch phase Began, Moved or Ended selects
 * the Lua function HandleTouchDown, HandleTouchMove or HandleTouchUp, which is called with the
 * touch's x and y screen coordinates.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public InputManager()
    {
    }

    public void
        Init()
        {
    }

    void Start()
    {
    }

    public void Destroy()
    {
    }

    void Update()
    {
        // Only touch 0 is read, the Stationary and Canceled phases are not forwarded, and a Lua
        // function that is not found is skipped.
        if (Input.touchCount > 0)
        {
            SLua.LuaFunction func;
            Vector2 pos = Input.GetTouch(0).position;

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                func = LuaGameManager.instance().GetState().getFunction("HandleTouchDown");
                if (func != null)
                    func.call(pos.x, pos.y);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                func = LuaGameManager.instance().GetState().getFunction("HandleTouchMove");
                if (func != null)
                    func.call(pos.x, pos.y);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                func = LuaGameManager.instance().GetState().getFunction("HandleTouchUp");
                if (func != null)
                    func.call(pos.x, pos.y);
            }
        }
    }
}
