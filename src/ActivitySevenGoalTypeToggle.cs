/*
 * Drives a type tab by keeping its selection in the sibling UIToggle and showing or hiding a
 * notify sprite.
 */
using UnityEngine;

public class ActivitySevenGoalTypeToggle : MonoBehaviour
{
    public UILabel labelType;
    public UISprite spriteNotify;
    public UISprite spriteBackground;

    [HideInInspector]
    public string TypeName;
    UIToggle toggle;

    void Awake()
    {
        // The UIToggle must be on the same GameObject, or Selected throws.
        toggle = GetComponent<UIToggle>();
    }

    public bool Selected
    {
        get { return toggle.value; }
        set
        {
            // Setting startsActive along with value keeps the toggle's starting state the same as
            // the requested one.
            toggle.startsActive = value;
            toggle.value = value;
        }
    }

    bool notify;
    public bool Notify
    {
        get { return notify; }
        set
        {
            notify = value;
            spriteNotify.gameObject.SetActive(value);
        }
    }
}
