/*
 * Keeps an on-screen arrow pointing from the map's screen center toward the player's city, with a
 * distance label and a tap that moves the map back to the city. The arrow is pinned to the edge of
 * an inner screen rectangle. Init must run first, because it caches the city coordinate, screen
 * center, UI camera and corner angles that UpdateCompass reads. Show wires UpdateCompass and the
 * drag begin/end handlers into the current MapView's drag callbacks, and Hide clears them.
 */
using UnityEngine;

public class HomeCompass : MonoBehaviour
{
    public UILabel distance;
    public Transform icon;
    public UIPanel panel;

    private Coord mMeCity;
    private Vector3 mOriginP;
    private Camera mUICamera;
    private float[] mLimits;
    /// <summary>
    /// Fractions of the screen that form the rectangle the arrow stays on: left x, bottom y, right
    /// x, top y.
    /// </summary>
    private float[] showArea = new float[4] { 0.28f, 0.3f, 0.6f, 0.68f };

    public void Init()
    {
        mMeCity = App.ProxyMgr.CityProxy.city.Coord();
        mOriginP = new Vector3(Screen.width / 2f, Screen.height / 2f);
        mUICamera = App.GUIMgr.currentCamera.cachedCamera;
        // d1..d4 are pixel distances from the screen center to the left, bottom, right and top
        // sides of that rectangle.
        float d1 = (0.5f - showArea[0]) * Screen.width;
        float d2 = (0.5f - showArea[1]) * Screen.height;
        float d3 = (showArea[2] - 0.5f) * Screen.width;
        float d4 = (showArea[3] - 0.5f) * Screen.height;
        mLimits = new float[4];
        // Corner angles in degrees, measured like UpdateCompass's angle, with 0 as the direction
        // the code treats as screen-down: [0] bottom-right, [1] top-right, [2] bottom-left, [3]
        // top-left. On a 1000x1000 screen, d3 = 100 and d2 = 200, so mLimits[0] = atan2(100, 200)
        // ≈ 26.6°.
        mLimits[0] = Mathf.Atan2(d3, d2) * 57.29578f;
        mLimits[1] = Mathf.Atan2(d4, d3) * 57.29578f + 90f;
        mLimits[2] = Mathf.Atan2(d1, d2) * 57.29578f;
        mLimits[3] = Mathf.Atan2(d4, d1) * 57.29578f + 90f;
        UIEventListener.Get(gameObject).onClick += Go2MyCity;
    }

    public void Show()
    {
        if (MapView.Current != null)
        {
            MapView.Current.onDragUpdateHomecompass = UpdateCompass;
            MapView.Current.onDragEndUpdateHomecompass = OnDragEndUpdateHomecompass;
            MapView.Current.onDragBeginHomecompass = OnDragBeginUpdateHomecompass;
            UpdateCompass();
        }
    }

    public void Hide()
    {
        if (MapView.Current != null)
        {
            MapView.Current.onDragUpdateHomecompass = null;
            MapView.Current.onDragEndUpdateHomecompass = null;
            MapView.Current.onDragBeginHomecompass = null;
        }
    }

    public void Refresh()
    {
        mMeCity = App.ProxyMgr.CityProxy.city.Coord();
        UpdateCompass();
    }

    private void Go2MyCity(GameObject go)
    {
        MapView.Current.GoTo(mMeCity);
    }

    private void OnDragEndUpdateHomecompass()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    private void OnDragBeginUpdateHomecompass()
    {
        // The collider is off while the map is dragged, so the drag cannot also count as a tap on
        // the compass.
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    private void UpdateCompass()
    {
        if (MapView.Current != null)
        {
            Vector3 cityPos = MapView.Current.Layout.HexCenter(mMeCity);
            Vector3 screenPos = MapView.Current.MapCamera.WorldToScreenPoint(cityPos);

            Vector3 correctPos = MapView.Current.Layout.ScreenPos2WorldPos(MapView.Current.MapCamera, new Vector2(mOriginP.x, mOriginP.y));

            // The panel is visible only when the city's screen point lies outside the screen and
            // the map is at Lod0.
            panel.alpha = ((screenPos.x < 0 || screenPos.y < 0 || screenPos.x > Screen.width || screenPos.y > Screen.height) && MapView.Current.State == MapView.LodState.Lod0) ? 1 : 0;

            Vector3 d = cityPos - correctPos;

            // Vector3.Angle returns 0..180 with no side, so d.x picks the rotation sign and,
            // below, the left or right side of the rectangle.
            float angle = Vector3.Angle(-Vector3.forward, d);
            if (d.x > 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, angle);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 0, -angle);
            }

            icon.transform.rotation = Quaternion.identity;

            float x = 0, y = 0;
            // Each branch intersects the ray from the screen center with one part of the
            // rectangle: the side below center, the side above, the top edge on the right or left,
            // then the bottom edge on the right or left. For 1000x1000 at 45° with d.x > 0: x =
            // 600, y = 500 - 100 / tan 45° = 400.
            if ((angle >= mLimits[0] && angle < 90 && d.x > 0) || (angle >= mLimits[2] && angle < 90 && d.x < 0))
            {
                x = d.x > 0 ? showArea[2] * Screen.width : showArea[0] * Screen.width;
                y = mOriginP.y - Mathf.Abs(x - mOriginP.x) / Mathf.Tan(angle * Mathf.Deg2Rad);
            }
            else if ((angle >= 90 && angle < mLimits[1] && d.x > 0) || (angle >= 90 && angle < mLimits[3] && d.x < 0))
            {
                x = d.x > 0 ? showArea[2] * Screen.width : showArea[0] * Screen.width;
                y = mOriginP.y + Mathf.Abs(x - mOriginP.x) * Mathf.Tan((angle - 90) * Mathf.Deg2Rad);
            }
            else if (angle >= mLimits[1] && d.x > 0)
            {
                y = showArea[3] * Screen.height;
                x = mOriginP.x + Mathf.Abs(y - mOriginP.y) * Mathf.Tan((180 - angle) * Mathf.Deg2Rad);
            }
            else if (angle >= mLimits[3] && d.x <= 0)
            {
                y = showArea[3] * Screen.height;
                x = mOriginP.x - Mathf.Abs(y - mOriginP.y) * Mathf.Tan((180 - angle) * Mathf.Deg2Rad);
            }
            else if (angle >= 0 && angle < mLimits[0] && d.x > 0)
            {
                y = showArea[1] * Screen.height;
                x = mOriginP.x + Mathf.Abs(y - mOriginP.y) * Mathf.Tan(angle * Mathf.Deg2Rad);
            }
            else
            {
                y = showArea[1] * Screen.height;
                x = mOriginP.x - Mathf.Abs(y - mOriginP.y) * Mathf.Tan(angle * Mathf.Deg2Rad);
            }

            transform.position = mUICamera.ScreenToWorldPoint(new Vector3(x, y, 0));
            // A d.magnitude of 10 gives 10 / 1.732 ≈ 5.77, which is shown as 6.
            distance.text = Mathf.CeilToInt(d.magnitude / 1.732f).ToString();
        }
    }
}
