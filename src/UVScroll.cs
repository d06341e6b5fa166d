/*
 * Scrolls the main texture of this object's renderer along direct at speed units per second by
 * adding to its offset every frame.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour
{
    /// <summary>
    /// 贴图UV移动方向
    /// </summary>
    public Vector2 direct;

    /// <summary>
    /// 贴图移动速度
    /// </summary>
    public float speed;

    /// <summary>
    /// 移动的材质
    /// </summary>
    private Renderer target;

    void Start()
    {
        target = GetComponent<Renderer>();
    }

    void Update()
    {
        if (target != null)
        {
			// direct is normalized in place, so the stored field is changed to unit length, and a
			// zero vector stays zero.
			direct.Normalize();
			double t = Time.deltaTime * speed;

			double ox = t * direct.x;
			// Only the fractional part of the step is kept, so -0.25 becomes 0.75, the same shift
			// on a repeating texture. The accumulated offset itself is never wrapped.
			ox = ox - System.Math.Floor(ox);

			double oy = t * direct.y;
			oy = oy - System.Math.Floor(oy);

			Vector2 offset = new Vector2((float)ox, (float)oy);

			target.material.mainTextureOffset = target.material.mainTextureOffset + offset;
        }
    }
}
