/*
 * Scrolls the texture sideways by moving its UV window each frame.
 */
using UnityEngine;

public class GameLevelArrawMove : MonoBehaviour
{
    public UITexture texture;
    public float moveOffset = 0.004f;
    Rect rect = new Rect(0, 0, 1, 1);

    void Update()
    {
        // Wraps x, so 0.998 + 0.004 becomes 0.002.
        rect.x = (rect.x + moveOffset) % 1;
        texture.uvRect = rect;
    }
}
