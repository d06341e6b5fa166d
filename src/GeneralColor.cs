/*
 * Returns colors[quality - 1], so quality 1 gives the first color.
 */
using UnityEngine;

public class GeneralColor : MonoBehaviour
{
    public Color[] colors;

    public Color GetGeneralColor(int quality)
    { 
        return colors [quality - 1];
    }
}
