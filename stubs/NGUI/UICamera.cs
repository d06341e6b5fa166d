// Stand-in for NGUI's UICamera: delivers input to UI objects as NGUI messages; here the start program's typed taps and text.
using System;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // The state of the one touch being processed.
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
        public GameObject pressed;
    }

    // Local addition: every NGUI event (object, message name, argument) is handed here too.
    public static Action<GameObject, string, object> hdlNGUIInput;

    // Local addition: when set, only objects it accepts respond to input.
    public static Func<GameObject, bool> hdlGenericResponseChecker;

    // Local addition: the shortest time between two clicks; a click sooner than that is dropped.
    public static float clickIntervalTime = 0f;

    public static Vector3 lastWorldPosition = Vector3.zero;
    public static Vector2 lastTouchPosition = Vector2.zero;
    public static RaycastHit lastHit;
    public static MouseOrTouch currentTouch = null;
    public static GameObject hoveredObject;

    static GameObject mSelected;
    static MouseOrTouch mFinger;
    static float mLastClickTime = float.MinValue;
    static int mNotifying = 0;

    Camera mCam;

    public Camera cachedCamera
    {
        get
        {
            if (mCam == null) mCam = GetComponent<Camera>();
            return mCam;
        }
    }

    // The object holding input focus (an input field being typed into); changing it sends OnSelect.
    internal static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) Notify(old, "OnSelect", false);
            if (value != null) Notify(value, "OnSelect", true);
        }
    }

    // As NGUI does for each touch it takes: the UI ray cast where the finger comes down sets lastHit (a miss clears it),
    // so the scene's gestures leave a touch that the UI took alone; the object hit gets the press there, and the
    // release and click as the finger lifts.
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mFinger = Raycast(Input.mousePosition) && Press(lastHit.collider.gameObject) ? currentTouch : null;
            if (mFinger != null) lastTouchPosition = mFinger.pos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0) && mFinger != null && mFinger == currentTouch)
        {
            Release(mFinger.pressed);
        }
    }

    // The nearest UI collider under a screen point that a touch can hit now (CanHit); the screen is the UIRoot's
    // activeHeight units tall around its centre.
    bool Raycast(Vector3 screen)
    {
        lastHit = default(RaycastHit);
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        if (root == null) return false;
        float k = root.activeHeight / (float)Screen.height;
        Vector3 p = root.transform.TransformPoint(new Vector3((screen.x - Screen.width * 0.5f) * k, (screen.y - Screen.height * 0.5f) * k, 0f));
        foreach (RaycastHit h in Physics.RaycastAll(new Ray(p - Vector3.forward * 10000f, Vector3.forward), float.PositiveInfinity, cachedCamera.cullingMask))
            if (NGUITools.FindInParents<UIRoot>(h.collider.gameObject) == root && CanHit(h.collider.gameObject)
                && (lastHit.collider == null || h.distance < lastHit.distance)) lastHit = h;
        return lastHit.collider != null;
    }

    // Local addition: whether an object may receive input now.
    public static bool IsResponsive(GameObject go)
    {
        if (hdlGenericResponseChecker == null) return true;
        return hdlGenericResponseChecker(go);
    }

    // Reports an NGUI message through hdlNGUIInput, then sends it to the object's components (like NGUI's
    // static handlers, which hear a click before the object does and so while it still exists).
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (mNotifying > 10) return;
        if (go == null || !go.activeInHierarchy) return;
        ++mNotifying;
        try
        {
            if (hdlNGUIInput != null) hdlNGUIInput(go, funcName, obj);
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
        finally
        {
            --mNotifying;
        }
    }

    // Whether a touch on this object would hit it: active, with its collider (if any) enabled,
    // and accepted by the response checker. A disabled button turns its collider off.
    static bool CanHit(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled) return false;
        foreach (UIButton button in go.GetComponents<UIButton>())
        {
            if (!button.isEnabled) return false;
        }
        return IsResponsive(go);
    }

    static void BeginTouch(GameObject go)
    {
        UIWidget w = go.GetComponent<UIWidget>();
        Vector3 world = w != null ? w.worldCenter : go.transform.position;
        lastWorldPosition = world;
        Vector2 screen = world;
        foreach (UICamera uc in FindObjectsOfType<UICamera>())
        {
            if (uc.enabled && uc.cachedCamera != null)
            {
                screen = uc.cachedCamera.WorldToScreenPoint(world);
                BoxCollider box = w == null ? go.GetComponent<BoxCollider>() : null;
                if (box != null) screen = OnScreenCentre(uc.cachedCamera, box);
                break;
            }
        }
        lastTouchPosition = screen;
        lastHit = new RaycastHit { collider = go.GetComponent<Collider>() };
        currentTouch = new MouseOrTouch();
        currentTouch.pos = screen;
        currentTouch.current = go;
        currentTouch.pressed = go;
        hoveredObject = go;
    }

    // A finger taps a collider where it is on the screen: the middle of that part (a full-screen mask's is the screen's).
    static Vector2 OnScreenCentre(Camera cam, BoxCollider box)
    {
        Vector3 a = cam.WorldToScreenPoint(box.transform.TransformPoint(box.center - box.size * 0.5f));
        Vector3 b = cam.WorldToScreenPoint(box.transform.TransformPoint(box.center + box.size * 0.5f));
        return new Vector2((Mathf.Clamp(Mathf.Min(a.x, b.x), 0f, Screen.width) + Mathf.Clamp(Mathf.Max(a.x, b.x), 0f, Screen.width)) * 0.5f,
            (Mathf.Clamp(Mathf.Min(a.y, b.y), 0f, Screen.height) + Mathf.Clamp(Mathf.Max(a.y, b.y), 0f, Screen.height)) * 0.5f);
    }

    static void EndTouch()
    {
        currentTouch = null;
        hoveredObject = null;
    }

    // A click on an object, as a finger on the screen gives it: press, focus, release, click.
    // Returns false if the object cannot be hit now or the click came too soon after the last one.
    public static bool Tap(GameObject go)
    {
        return Press(go) && Release(go);
    }

    // A finger coming down on an object and staying there: press, focus. False if it cannot be hit now.
    public static bool Press(GameObject go)
    {
        if (!CanHit(go)) return false;
        BeginTouch(go);
        Notify(go, "OnPress", true);
        selectedObject = go;
        return true;
    }

    // The finger lifting from the object it pressed: release, then the click unless it came too soon after the last one.
    // False if the object is not the one pressed, or no click came.
    public static bool Release(GameObject go)
    {
        if (currentTouch == null || currentTouch.pressed != go) return false;
        bool clicked = false;
        try
        {
            Notify(go, "OnPress", false);
            float now = RealTime.time;
            if (now - mLastClickTime >= clickIntervalTime)
            {
                mLastClickTime = now;
                Notify(go, "OnClick", null);
                clicked = true;
            }
        }
        finally
        {
            EndTouch();
        }
        return clicked;
    }

    // Typing into the input field on an object (or its parents): tapping it to focus, then the
    // text as the keyboard enters it, then the keyboard's done key, which submits and leaves focus.
    // On a pop-up list, the text is the item chosen; on a slider, the fraction it is dragged to.
    public static bool Type(GameObject go, string text)
    {
        if (go == null) return false;
        UIInput input = NGUITools.FindInParents<UIInput>(go);
        if (input != null)
        {
            if (!CanHit(input.gameObject)) return false;
            Tap(input.gameObject);
            if (!input.isSelected) selectedObject = input.gameObject;
            input.value = text;
            input.Submit();
            selectedObject = null;
            return true;
        }
        UISlider slider = NGUITools.FindInParents<UISlider>(go);
        float f;
        if (slider != null && CanHit(slider.gameObject) && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f))
        {
            slider.value = f;
            return true;
        }
        UIPopupList popup = NGUITools.FindInParents<UIPopupList>(go);
        if (popup != null && CanHit(popup.gameObject) && popup.items.Contains(text))
        {
            Tap(popup.gameObject);
            popup.value = text;
            return true;
        }
        return false;
    }
}
