/*
 * Two-state button that swaps a sprite's name between an on image and an off image each time its
 * state is assigned.
 */
using UnityEngine;

public class ToggleButton : MonoBehaviour {

    public UISprite toggleImg;
    public string image_on;
    public string image_off;

    public enum TOGGLE_STATE
    {
        ON,
        OFF,
    }

    /// <summary>
    /// Setting this field does not refresh the sprite; only the curState setter does, so the
    /// initial OFF leaves toggleImg untouched.
    /// </summary>
    private TOGGLE_STATE _curState = TOGGLE_STATE.OFF;

    public TOGGLE_STATE curState
    {
        get { return _curState; }
        set 
        {
            _curState = value;
            resetSprite();
        }
    }

    private void resetSprite()
    {
        if (_curState == TOGGLE_STATE.ON)
            toggleImg.spriteName = image_on;
        else
            toggleImg.spriteName = image_off;
    }
}
